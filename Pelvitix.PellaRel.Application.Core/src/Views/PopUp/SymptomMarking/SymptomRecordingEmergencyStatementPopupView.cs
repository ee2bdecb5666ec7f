/*
 * Builds a single-button pop-up that shows an error-alert icon, the emergency statement text as
 * its title, a description and an exit button.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomRecordingEmergencyStatementPopUpView : PopUpBase
{
    /// <summary>
    /// Each text or image comes from AppResources and is paired with an identifier constant. The
    /// exit button passes BtnExit as both its second and third arguments.
    /// </summary>
    private static CommonPopUp GetCommonPopup() =>
        CommonPopUp.GetSingleButtonPopupWithDescription(
        iconImage:new PopUpImage(AppResources.ImageErrorOccuredAlert,AccessibilityIdentifierConstants.ImageErrorOccuredAlert),
        titleLabel:new PopUpLabel(AppResources.SymptomsMarkingEmergencyStatment, default, AccessibilityIdentifierConstants.TitleText),
        descriptionLabel:new PopUpLabel(AppResources.RecordingSymptomsTitleText, default, AccessibilityIdentifierConstants.DescriptionText),
        primaryButton:new PopUpButton(AppResources.BtnExit,AccessibilityIdentifierConstants.BtnExit,AccessibilityIdentifierConstants.BtnExit));
}
