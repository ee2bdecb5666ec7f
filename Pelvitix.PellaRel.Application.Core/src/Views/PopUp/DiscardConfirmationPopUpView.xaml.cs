/*
 * Builds a two-button popup from the MyVitals discard-changes resources: an icon, a heading label,
 * a discard button and a continue button. They are passed to CommonPopUp.GetTwoButtonPopup in that
 * order.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;
public partial class DiscardConfirmationPopUpView : PopUpBase
{
    static CommonPopUp GetCommonPopup()
    {
        var popupImage = new PopUpImage(AppResources.MyVitals_discardChanges_Otherwise_unsavedDataWillBeLost_forIcon, AppResources.MyVitals_discardChanges_Otherwise_unsavedDataWillBeLost_forIcon);

        var popuplabel = new PopUpLabel(AppResources.MyVitals_discardChanges_Popup_Heading, false, AppResources.MyVitals_discardChanges_Popup_Heading);

        // The third argument of each button is a separate resource string, not a repeat of its
        // caption.
        var discardButton = new PopUpButton(AppResources.MyVitals_discard_And_Return_Button, AppResources.MyVitals_discard_And_Return_Button, AppResources.MyVitals_discardChanges_Popup_StaticHeading);
        // The ! operator only suppresses the compiler's nullable warning on the first argument and
        // does nothing at run time.
        var continueButton = new PopUpButton(AppResources.MyVitals_cancelModification_Button_Text_Replaced!, AppResources.MyVitals_cancelModification_Button_Text_Replaced, AppResources.MyVitals_discardChanges_Continue_Text_forSpeech);
        return CommonPopUp.GetTwoButtonPopup(popupImage, popuplabel, discardButton, continueButton);
    }
}
