/*
 * Builds the content of a two-button popup from a section-complete image, the summary cancel
 * prompt label and close and stay buttons, passed to CommonPopUp.GetTwoButtonPopup, which returns
 * the popup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;

public partial class SymptomSummaryPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage("symptom-journal-section-complete", "symptom-journal-section-complete");
        var popUpLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Summary_Cancel_Pop_Up_Text, default, AppResources.Patient_Symptom_Journal_Summary_Cancel_Pop_Up_Text);
        // Its third argument is GlobalStaticResources.ClosePopup rather than an AppResources
        // string as on the other buttons.
        var yesButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Close, AppResources.Patient_Symptom_Journal_Close, GlobalStaticResources.ClosePopup);
        var noButton = new PopUpButton(AppResources.Right_Action_Stay, AppResources.Right_Action_Stay, AppResources.Patient_Symptom_Journal_Keep_Reviewing);

        return CommonPopUp.GetTwoButtonPopup(popUpImage, popUpLabel, yesButton, noButton);
    }
}
