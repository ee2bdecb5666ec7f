/*
 * Builds a two-button pop-up that asks the user to confirm cancelling the marked symptoms. It
 * shows an error-alert icon, a title, a yes-cancel primary button and a no secondary button.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomRecordingCancelPopUpView : PopUpBase
{
    /// <summary>
    /// No description label is passed here. Each button gives the same identifier constant as both
    /// its second and third arguments.
    /// </summary>
    private static CommonPopUp GetCommonPopup() => 
        CommonPopUp.GetTwoButtonPopup(
        iconImage: new PopUpImage(AppResources.ImageErrorOccuredAlert, AccessibilityIdentifierConstants.ImageErrorOccuredAlert),
        titleLabel: new PopUpLabel(AppResources.ConfirmCancelMarkedSymptomsText, default, AccessibilityIdentifierConstants.TitleText),
        primaryButton: new PopUpButton(AppResources.YesCancel, AccessibilityIdentifierConstants.YesCancel, AccessibilityIdentifierConstants.YesCancel),
        secondaryButton: new PopUpButton(AppResources.NoButtonText, AccessibilityIdentifierConstants.NoButtonText, AccessibilityIdentifierConstants.NoButtonText));
}
