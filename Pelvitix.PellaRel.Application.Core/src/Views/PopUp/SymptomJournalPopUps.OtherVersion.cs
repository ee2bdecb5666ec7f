/*
 * Describes the symptom journal's popups, each a static factory that builds an image, one or two
 * labels and one or two buttons. Each factory hands its parts to the CommonPopUp helper that
 * matches that count. AddSymptomDetailPopUpView is the only single-button case. The others pass
 * two buttons, and only SymptomJournalPopUpView adds a sub-label. Labels come in two constructor
 * forms: one with named labelType, hasspacebetween and position, and one with a positional
 * default, a TextType, true, true and a number.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;

// Other versions: the GetCommonPopup(int) descriptions of the symptom journal's popups, written
// for another version of PopUpLabel (hasspacebetween, position and the styled TextType values).
// This piece is left out of the build.

public partial class AddSymptomDetailPopUpView : PopUpBase
{
    static CommonPopUp GetCommonPopup(int position)
    {
        var popupImage = new PopUpImage(AppResources.SymptomMarking_Popup_Heading_Icon, AppResources.SymptomMarking_Popup_Heading_Icon);

        // The second argument is true here, as it is in every label of these popups, while the
        // informational popups pass false.
        var popuplabel = new PopUpLabel(AppResources.SymptomMarking_Popup_Warning_Description, true, AppResources.SymptomMarking_Popup_Warning_Description, labelType: TextType.MonserratRegular, hasspacebetween: true, position: 2);

        // This is the only button in these popups built from two arguments instead of three.
        var button = new PopUpButton(AppResources.SymptomMarking_Popup_Warning_OkButton, AppResources.SymptomMarking_Popup_Warning_OkButton);

        return CommonPopUp.GetSingleButtonPopup(popupImage, popuplabel, button);
    }
}

public partial class DiscardConfirmationPopUpView : PopUpBase
{
    static CommonPopUp GetCommonPopup(int position)
    {
        var popupImage = new PopUpImage(AppResources.MyVitals_discardChanges_Popup_Icon, AppResources.MyVitals_discardChanges_Popup_Icon);

        var popuplabel = new PopUpLabel(AppResources.MyVitals_discardChanges_Popup_Heading, true, AppResources.MyVitals_discardChanges_Popup_Heading, labelType: TextType.MonserratBlodMedium, hasspacebetween: true, position:4);

        var discardButton = new PopUpButton(AppResources.MyVitals_discard_And_Return_Button, AppResources.MyVitals_discard_And_Return_Button, AppResources.MyVitals_discardChanges_Popup_StaticHeading);
        // The null-forgiving ! on the first argument affects only nullable warnings. The same key
        // without it is passed as the second argument.
        var continueButton = new PopUpButton(AppResources.MyVitals_cancelModification_Button_Text_Replaced!, AppResources.MyVitals_cancelModification_Button_Text_Replaced, AppResources.MyVitals_discardChanges_Continue_Text_forSpeech);
        // discardButton goes in before continueButton, so swapping them changes which button fills
        // each slot of GetTwoButtonPopup.
        return CommonPopUp.GetTwoButtonPopup(popupImage, popuplabel, discardButton, continueButton);
    }
}

public partial class SelectSymptomDeletePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup(int flag)
    {
        var popUpImage = new PopUpImage("symptom-journal-discard", "symptom-journal-discard");
        // default in the fourth position is the default value of that parameter's type, which is
        // null for a reference type. The last number is 7.
        var popUpLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Finish_Title, true, AppResources.Patient_Symptom_Journal_Finish_Title, default, TextType.Bold, true, true, 7);
        var noButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Right_Action_Finish_Discard_Changes);
        var yesButton = new PopUpButton(AppResources.Right_Action_Stay, AppResources.Right_Action_Stay, AppResources.Patient_Symptom_Journal_Finish_Continue);

        // noButton is passed first here, while SymptomJournalPopUpView passes yesButton first, so
        // the variable names do not tell you the slot order.
        return CommonPopUp.GetTwoButtonPopup(popUpImage, popUpLabel, noButton, yesButton);
    }
}

public partial class SymptomJournalPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup(int flag)
    {
        var popUpImage = new PopUpImage("symptom-journal-discard", "symptom-journal-discard");
        // The image and title key are the same as in SelectSymptomDeletePopUpView, but the title
        // uses TextType.LargeBoldGreen and is followed by a sub-label whose last number is 3.
        var popUpLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Finish_Title, true, AppResources.Patient_Symptom_Journal_Finish_Title, default, TextType.LargeBoldGreen, true, true, 7);
        var popUpSubLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Description, true, AppResources.Patient_Symptom_Journal_Description, default, TextType.Subtitle2, true, true, 3);
        var yesButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Finish_Continue, AppResources.Patient_Symptom_Journal_Finish_Continue, AppResources.Patient_Symptom_Journal_Logging_Action_Type_SCE);
        var noButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Patient_Symptom_Journal_Finish_Discard, AppResources.Right_Action_Stay);

        // Because there is a sub-label, the description variant is used. Its order is image,
        // title, sub-label, then the two buttons.
        return CommonPopUp.GetTwoButtonPopupWithDescription(popUpImage, popUpLabel, popUpSubLabel, yesButton, noButton);
    }
}

public partial class SymptomSummaryPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup(int flag)
    {
        var popUpImage = new PopUpImage("symptom-journal-section-complete", "symptom-journal-section-complete");
        // The last number is -1 here, unlike the 7 used by the two journal title labels.
        var popUpLabel = new PopUpLabel(AppResources.Patient_Symptom_Journal_Summary_Cancel_Pop_Up_Text, true, AppResources.Patient_Symptom_Journal_Summary_Cancel_Pop_Up_Text, default, TextType.LargeBold, true, true, -1);
        // This button's third argument comes from GlobalStaticResources rather than AppResources.
        var yesButton = new PopUpButton(AppResources.Patient_Symptom_Journal_Close, AppResources.Patient_Symptom_Journal_Close, GlobalStaticResources.ClosePopup);
        var noButton = new PopUpButton(AppResources.Right_Action_Stay, AppResources.Right_Action_Stay, AppResources.Patient_Symptom_Journal_Keep_Reviewing);

        return CommonPopUp.GetTwoButtonPopup(popUpImage, popUpLabel, yesButton, noButton);
    }
}
