namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomRecordingConfirmPrimaryDevicePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup() 
        => CommonPopUp.GetSingleButtonPopupWithDescription(
            popupImage: new PopUpImage(AppResources.ImageAlertTriangle, AccessibilityIdentifierConstants.ImageAlertTriangle),
            popupTitle: new PopUpLabel(AppResources.ConfirmPrimaryDeviceTitleText, AccessibilityIdentifierConstants.TitleText),
            popupDescription: new PopUpLabel(AppResources.ConfirmPrimaryDeviceDescriptionText, AccessibilityIdentifierConstants.DescriptionText),
            buttonOne: new PopUpButton(AppResources.BtnExit, AccessibilityIdentifierConstants.BtnExit, AccessibilityIdentifierConstants.BtnExit));
}
