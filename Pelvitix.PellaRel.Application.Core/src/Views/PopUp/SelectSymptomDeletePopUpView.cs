/*
 * Builds the content of a two-button popup from a discard image, the symptom journal finish title
 * and two buttons, and passes the parts to CommonPopUp.GetTwoButtonPopup, which returns the popup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;

public partial class SelectSymptomDeletePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage("symptom-journal-discard", "symptom-journal-discard");
        var popUpLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Finish_Title, default, AppResources.Patient_Symptom_Journal_Finish_Title);
        // The yes button carries the discard text and the no button the stay text.
        var yesButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Right_Action_Finish_Discard_Changes);
        var noButton = new PopUpButton(AppResources.Right_Action_Stay, AppResources.Right_Action_Stay, AppResources.Patient_Symptom_Journal_Finish_Continue);

        return CommonPopUp.GetTwoButtonPopup(popUpImage, popUpLabel, yesButton, noButton);
    }
}
