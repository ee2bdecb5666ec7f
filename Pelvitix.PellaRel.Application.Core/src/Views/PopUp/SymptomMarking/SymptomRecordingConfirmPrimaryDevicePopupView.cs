/*
 * Builds a single-button pop-up that asks the user to confirm the primary device. It shows an
 * alert-triangle icon, a title, a description and an exit button.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomRecordingConfirmPrimaryDevicePopUpView : PopUpBase
{
    /// <summary>
    /// The labels use the shared TitleText and DescriptionText identifier constants rather than
    /// ones named for this pop-up. Each label passes default as its middle argument.
    /// </summary>
    private static CommonPopUp GetCommonPopup() 
        => CommonPopUp.GetSingleButtonPopupWithDescription(
            iconImage: new PopUpImage(AppResources.ImageAlertTriangle, AccessibilityIdentifierConstants.ImageAlertTriangle),
            titleLabel: new PopUpLabel(AppResources.ConfirmPrimaryDeviceTitleText, default, AccessibilityIdentifierConstants.TitleText),
            descriptionLabel: new PopUpLabel(AppResources.ConfirmPrimaryDeviceDescriptionText, default, AccessibilityIdentifierConstants.DescriptionText),
            primaryButton: new PopUpButton(AppResources.BtnExit, AccessibilityIdentifierConstants.BtnExit, AccessibilityIdentifierConstants.BtnExit));
}
