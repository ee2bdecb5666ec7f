/*
 * Builds a two-button popup with a description: the discard image, the symptom journal finish
 * title, a description label and two buttons go to CommonPopUp.GetTwoButtonPopupWithDescription,
 * which returns the popup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;

public partial class SymptomJournalPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage("symptom-journal-discard", "symptom-journal-discard");
        var popUpLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Finish_Title, default, AppResources.Patient_Symptom_Journal_Finish_Title);
        // This extra label is why the WithDescription factory is used instead of
        // GetTwoButtonPopup.
        var popUpSubLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Description, default, AppResources.Patient_Symptom_Journal_Description);
        // Unlike the delete popup, yes here shows the continue text and no shows the discard text.
        var yesButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Finish_Continue, AppResources.Patient_Symptom_Journal_Finish_Continue, AppResources.Patient_Symptom_Journal_Logging_Action_Type_SCE);
        var noButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Right_Action_Stay);

        return CommonPopUp.GetTwoButtonPopupWithDescription(popUpImage, popUpLabel, popUpSubLabel, yesButton, noButton);
    }
}
