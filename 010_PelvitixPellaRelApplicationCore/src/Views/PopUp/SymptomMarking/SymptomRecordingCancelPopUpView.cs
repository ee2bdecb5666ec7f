namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomRecordingCancelPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup() => 
        CommonPopUp.GetTwoButtonPopup(
        popupImage: new PopUpImage(AppResources.ImageErrorOccuredAlert, AccessibilityIdentifierConstants.ImageErrorOccuredAlert),
        popupTitle: new PopUpLabel(AppResources.ConfirmCancelMarkedSymptomsText, AccessibilityIdentifierConstants.TitleText),
        buttonOne: new PopUpButton(AppResources.YesCancel, AccessibilityIdentifierConstants.YesCancel, AccessibilityIdentifierConstants.YesCancel),
        buttonTwo: new PopUpButton(AppResources.NoButtonText, AccessibilityIdentifierConstants.NoButtonText, AccessibilityIdentifierConstants.NoButtonText));
}
