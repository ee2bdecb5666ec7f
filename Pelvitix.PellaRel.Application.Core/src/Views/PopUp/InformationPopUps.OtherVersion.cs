/*
 * Builds the fixed content of three informational popups, each in a static factory that returns a
 * CommonPopUp. Every factory creates an image, one or two labels and one button from AppResources
 * keys, then hands them to a CommonPopUp helper. A factory with a second label uses the
 * description variant, and one with a single label uses the plain single-button helper. The
 * classes share no state and need no call order.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;

// Other versions: the GetCommonPopup(int) descriptions of the home popups, written with PopUpLabel
// parameters of another version (labelType, hasspacebetween, position); kept out of the build.
public partial class BatteryInformationPopUpView : PopUpBase
{
    /// <summary>
    /// The first label is created with position 3 and the second with position 4, and both set
    /// hasspacebetween. Only the TextType differs between them.
    /// </summary>
    static CommonPopUp GetCommonPopup(int position)
    {
        var popupImage = new PopUpImage(AppResources.LongTimeNotTransmission_Popup_Icon, AppResources.LongTimeNotTransmission_Popup_Icon);

        var label = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description,labelType: TextType.MonserratBlodMedium,hasspacebetween: true, position:3);

        var popupdescriptionlabel = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description, labelType: TextType.MonserratRegular, hasspacebetween: true, position: 4);

        var button = new PopUpButton(AppResources.Common_OkButton_Text, AppResources.Common_OkButton_Text, AppResources.Close_PopUp);

        // The labels are passed in the order they were built, so the position-3 label goes in
        // ahead of the position-4 one.
        return CommonPopUp.GetSingleButtonPopupWithDescription(popupImage, label, popupdescriptionlabel, button);
       
    }
}

public partial class ConnectedInformationPopUpView : PopUpBase
{
    /// <summary>
    /// This popup has only one label, so it calls GetSingleButtonPopup instead of the description
    /// variant.
    /// </summary>
    static CommonPopUp GetCommonPopup(int position)
    {
        var popupImage = new PopUpImage(AppResources.LongTimeNotTransmission_Popup_Icon, AppResources.LongTimeNotTransmission_Popup_Icon);

        var popuplabel = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description,labelType: TextType.MonserratRegular,hasspacebetween: true,position: 4);

        var button = new PopUpButton(AppResources.Common_OkButton_Text, AppResources.Common_OkButton_Text, AppResources.Close_PopUp);

        return CommonPopUp.GetSingleButtonPopup(popupImage, popuplabel, button);

    }
}

public partial class DeviceInfoPopUpView : PopUpBase
{
    /// <summary>
    /// The parts and order are the same as in BatteryInformationPopUpView: two labels at positions
    /// 3 and 4, then a button whose third argument is AppResources.Close_PopUp.
    /// </summary>
    static CommonPopUp GetCommonPopup(int positon)
    {
        var popupImage = new PopUpImage(AppResources.LongTimeNotTransmission_Popup_Icon, AppResources.LongTimeNotTransmission_Popup_Icon);

        var popuplabel = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description,labelType: TextType.MonserratBlodMedium,hasspacebetween: true,position: 3);

        var popupdescriptionlabel = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description,labelType: TextType.MonserratRegular,hasspacebetween: true, position: 4);

        var button = new PopUpButton(AppResources.Common_OkButton_Text, AppResources.Common_OkButton_Text, AppResources.Close_PopUp);

        return CommonPopUp.GetSingleButtonPopupWithDescription(popupImage, popuplabel, popupdescriptionlabel, button);

    }
}
