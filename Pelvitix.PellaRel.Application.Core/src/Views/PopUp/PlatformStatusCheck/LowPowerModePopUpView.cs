/*
 * Assembles a single-button pop-up for low power mode from the same logo, checkmark and title
 * resources as the low data mode pop-up. LowPowerM1 and LowPowerM2 supply its two description
 * labels, and all parts go in order to CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp.
 * Each call builds new objects.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

[ExcludeFromCodeCoverage]
public partial class LowPowerModePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var studyIcon = new PopUpImage(PopUpResources.MedLogoWithSwoosh, PopUpColorCodes.OceanBlue300);
        var studyTitle = new PopUpLabel(PopUpColorCodes.OceanBlue300, false, null, CgmGlanceResources.LowDataModeTitle);
        var studyCheckMarkIcon = new PopUpImage(PopUpResources.checkmark, PopUpResources.checkmark);
        // Unlike the other two pop-ups, both description labels here pass true as the second
        // PopUpLabel argument.
        var studyDevice = new PopUpLabel(PopUpResources.LowPowerM1, true, PopUpResources.LowPowerM1);
        var studyDeviceLocation = new PopUpLabel(PopUpResources.LowPowerM2, true, PopUpResources.LowPowerM2);
        var studyButton = new PopUpButton(AppResB1Resources.ok, AppResB1Resources.ok, AppResB1Resources.settings);

        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(studyIcon, studyTitle, studyCheckMarkIcon, studyDevice, studyDeviceLocation, studyButton);
    }

}
