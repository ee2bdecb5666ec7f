/*
 * Builds a two-button popup for a timed-out recording. It reuses the FailAutoSan image, takes its
 * title and description from the ResourcePopUp SANFailed entries, and offers an email-clinic
 * button and an enter-now button.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Repository.FileName;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

[ExcludeFromCodeCoverage]
public class RecordingTimedOutPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage(ImageFileNames.FailAutoSanImage, ImageFileNames.FailAutoSanImage);
        var lblTitle = new PopUpLabel(ResourcePopUp.SANFailedTitle, false, ResourcePopUp.SANFailedTitle);
        var lblDescription = new PopUpLabel(ResourcePopUp.SANFailedDescription, false, ResourcePopUp.SANFailedDescription);
        // For each button, the first two arguments repeat one key and the third comes from a
        // separate Accessibility key.
        var btnEmailClinic = new PopUpButton(ImageFileNames.FailedSANEmailClinic, ImageFileNames.FailedSANEmailClinic, ImageFileNames.FailedSANEmailClinicAccessibility);
        var btnEnterNow = new PopUpButton(ImageFileNames.FailedSANEnterNow, ImageFileNames.FailedSANEnterNow, ImageFileNames.FailedSANEnterNowAccessibility);
        // Arguments are positional, so swapping the two buttons swaps the slots they take in the
        // layout.
        return CommonPopUp.GetTwoButtonPopupWithDescription(popUpImage, lblTitle, lblDescription, btnEmailClinic, btnEnterNow);
    }
}
