/*
 * Assembles a single-button pop-up for low data mode from the shared logo and checkmark images, a
 * title from CgmGlanceResources.LowDataModeTitle and two description labels from LowDataModeM1 and
 * LowDataModeM2. An OK button colored StatusOrange completes the set, and
 * CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp combines the parts. Nothing is cached;
 * each call builds new objects.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

[ExcludeFromCodeCoverage]
public partial class LowDataModePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var studyIcon = new PopUpImage(PopUpResources.MedLogoWithSwoosh, PopUpColorCodes.OceanBlue300);
        var studyTitle = new PopUpLabel(PopUpColorCodes.OceanBlue300, false, null, CgmGlanceResources.LowDataModeTitle);
        var studyCheckMarkIcon = new PopUpImage(PopUpResources.checkmark, PopUpResources.checkmark);
        // Both description labels pass false as their second argument, as the battery optimization
        // pop-up does, while the low power pop-up passes true.
        var studyDevice = new PopUpLabel(PopUpResources.LowDataModeM1, false, PopUpResources.LowDataModeM1);
        var studyDeviceLocation = new PopUpLabel(PopUpResources.LowDataModeM2, false, PopUpResources.LowDataModeM2);
        var studyButton = new PopUpButton(AppResB1Resources.ok, AppResB1Resources.ok, PopUpColorCodes.StatusOrange);
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(studyIcon, studyTitle, studyCheckMarkIcon, studyDevice, studyDeviceLocation, studyButton);
    }
}
