/*
 * Assembles the single-button popup for invalid vitals settings in kilograms. It uses image, label
 * and button keys from AppPopUpAntiTrackingConstants, joined by CommonPopUp.GetSingleButtonPopup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class InvalidVitalsSettingsKgsView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsKgsPopUpImage,
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsKgsPopUpImage);

        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsKgsPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsKgsPopUpLabel);

        // The shared CommonPopUpButton key fills the first two slots, and
        // InvalidVitalsSettingsKgsPopUpButton supplies the popup-specific third one.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.InvalidVitalsSettingsKgsPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
