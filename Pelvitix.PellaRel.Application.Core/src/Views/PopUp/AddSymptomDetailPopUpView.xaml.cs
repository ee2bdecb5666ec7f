/*
 * Builds the content for a symptom-marking warning popup. It takes an image, a label and a button,
 * each from localized AppResources strings, and hands them to CommonPopUp.GetSingleButtonPopup.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;
public partial class AddSymptomDetailPopUpView : PopUpBase
{
	static CommonPopUp GetCommonPopup()
	{
        var popupImage = new PopUpImage(AppResources.SymptomMarking_Popup_Heading_Icon, AppResources.SymptomMarking_Popup_Heading_Icon);

        var popuplabel = new PopUpLabel(AppResources.SymptomMarking_Popup_Warning_Description, false, AppResources.SymptomMarking_Popup_Warning_Description);

        // Unlike the other popups, this button passes null as its third argument.
        var button = new PopUpButton(AppResources.SymptomMarking_Popup_Warning_OkButton,AppResources.SymptomMarking_Popup_Warning_OkButton, null);

        return CommonPopUp.GetSingleButtonPopup(popupImage, popuplabel, button);
    }
}
