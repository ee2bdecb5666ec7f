/*
 * Assembles an image, a main label, a description label and an OK button from AppResources. It
 * returns them through CommonPopUp.GetSingleButtonPopupWithDescription, using the same composition
 * as BatteryInformationPopUpView.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;
public partial class DeviceInfoPopUpView : PopUpBase
{
    static CommonPopUp GetCommonPopup()
    {
        var popupImage = new PopUpImage(AppResources.LongTimeNotTransmission_Popup_Icon, AppResources.LongTimeNotTransmission_Popup_Icon);

        var popuplabel = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description);

        // Both labels are built from the same resource string, so the main label and the
        // description carry identical text.
        var popupdescriptionlabel = new PopUpLabel(AppResources.LongTimeNotTransmission_Popup_Description, false, AppResources.LongTimeNotTransmission_Popup_Description);

        var button = new PopUpButton(AppResources.Common_OkButton_Text, AppResources.Common_OkButton_Text, AppResources.Close_PopUp);

        return CommonPopUp.GetSingleButtonPopupWithDescription(popupImage,popuplabel,popupdescriptionlabel,button);

    }
}
