namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

[ExcludeFromCodeCoverage]
public class SymptomMarkingNoConnectivityView : PopUpBase
{
    /// <summary>
    /// Get Common Popup
    /// </summary>
    /// <returns>CommonPopUp</returns>
    private static CommonPopUp GetCommonPopup() => CommonPopUp.GetSingleButtonPopupWithDescription(
        popupImage: new PopUpImage(AppResources.ImageErrorOccuredAlert, AccessibilityIdentifierConstants.ImageErrorOccuredAlert),
        popupTitle: new PopUpLabel(AppResources.NoConnectivityTitle, AccessibilityIdentifierConstants.NoConnectivityTitle),
        popupDescription: new PopUpLabel(AppResources.NoConnectivityDescription, AccessibilityIdentifierConstants.NoConnectivityDescription),
        buttonOne: new PopUpButton(AppResources.BtnExit, AccessibilityIdentifierConstants.BtnExit, AccessibilityIdentifierConstants.BtnExit));
}
