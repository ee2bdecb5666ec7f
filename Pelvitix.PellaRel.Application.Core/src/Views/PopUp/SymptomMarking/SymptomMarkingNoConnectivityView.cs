/*
 * Builds a single-button pop-up that shows an error-alert icon, a no-connectivity title and
 * description, and an exit button. Each text or image comes from AppResources and is paired with
 * an accessibility identifier constant.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

/// <summary>
/// The attribute keeps coverage tools from counting this class when they measure test coverage.
/// </summary>
[ExcludeFromCodeCoverage]
public class SymptomMarkingNoConnectivityView : PopUpBase
{
    /// <summary>
    /// Get Common Popup
    /// </summary>
    /// <returns>CommonPopUp</returns>
    private static CommonPopUp GetCommonPopup() => CommonPopUp.GetSingleButtonPopupWithDescription(
        iconImage: new PopUpImage(AppResources.ImageErrorOccuredAlert, AccessibilityIdentifierConstants.ImageErrorOccuredAlert),
        titleLabel: new PopUpLabel(AppResources.NoConnectivityTitle, default, AccessibilityIdentifierConstants.NoConnectivityTitle),
        descriptionLabel: new PopUpLabel(AppResources.NoConnectivityDescription, default, AccessibilityIdentifierConstants.NoConnectivityDescription),
        primaryButton: new PopUpButton(AppResources.BtnExit, AccessibilityIdentifierConstants.BtnExit, AccessibilityIdentifierConstants.BtnExit));
}
