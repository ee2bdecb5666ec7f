/*
 * Assembles the single-button popup for invalid vitals settings in pounds. It mirrors the kilogram
 * popup exactly, except that every key carries the Lbs name.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class InvalidVitalsSettingsLbsView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsLbsPopUpImage,
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsLbsPopUpImage);

        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsLbsPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.InvalidVitalsSettingsLbsPopUpLabel);

        // The first two arguments reuse CommonPopUpButton, and only
        // InvalidVitalsSettingsLbsPopUpButton separates this button from the kilogram one.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.InvalidVitalsSettingsLbsPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
