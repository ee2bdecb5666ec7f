namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomRecordingEmergencyStatementPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup() =>
        CommonPopUp.GetSingleButtonPopupWithDescription(
        popupImage:new PopUpImage(AppResources.ImageErrorOccuredAlert,AccessibilityIdentifierConstants.ImageErrorOccuredAlert),
        popupTitle:new PopUpLabel(AppResources.SymptomsMarkingEmergencyStatment,AccessibilityIdentifierConstants.TitleText),
        popupDescription:new PopUpLabel(AppResources.RecordingSymptomsTitleText,AccessibilityIdentifierConstants.DescriptionText),
        buttonOne:new PopUpButton(AppResources.BtnExit,AccessibilityIdentifierConstants.BtnExit,AccessibilityIdentifierConstants.BtnExit));
}
