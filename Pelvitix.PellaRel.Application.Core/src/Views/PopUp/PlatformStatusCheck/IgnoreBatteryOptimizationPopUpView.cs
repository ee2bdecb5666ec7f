/*
 * Builds the content of a single-button pop-up from fixed resources. It creates a tinted logo
 * image, a title label, a checkmark image, two description labels and a button, then hands them
 * all to CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp. GetCommonPopup keeps no state, so
 * each call creates a fresh set of parts.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

public partial class IgnoreBatteryOptimizationPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var studyIcon = new PopUpImage(PopUpResources.MedLogoWithSwoosh, PopUpColorCodes.OceanBlue300);
        var studyTitle = new PopUpLabel(PopUpColorCodes.OceanBlue300, false, null, AppResB1Resources.healthkit_why_connect_to_health_title);
        var studyCheckMarkIcon = new PopUpImage(PopUpResources.checkmark, PopUpResources.checkmark);
        var studyDevice = new PopUpLabel(PopUpResources.AuthorizeToInformCompleteGoals, false, PopUpResources.AuthorizeToInformCompleteGoals);
        var studyDeviceLocation = new PopUpLabel(PopUpResources.AuthorizeToDisplayInAppGraphs, false, PopUpResources.AuthorizeToDisplayInAppGraphs);
        var studyButton = new PopUpButton(OnboardingResources.healthkit_next, OnboardingResources.healthkit_next, PopUpColorCodes.OceanCyan500);
        // The factory takes its parts by position, so the order icon, title, checkmark, first
        // description, second description, button must be kept; swapping the two labels would swap
        // which slot each fills.
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(studyIcon, studyTitle, studyCheckMarkIcon, studyDevice, studyDeviceLocation, studyButton);
    }
}
