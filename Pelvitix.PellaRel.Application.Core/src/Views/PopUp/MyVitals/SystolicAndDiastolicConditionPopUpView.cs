/*
 * Assembles the single-button popup for the systolic and diastolic condition. Its image, label and
 * button come from AppPopUpAntiTrackingConstants and are passed to
 * CommonPopUp.GetSingleButtonPopup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class SystolicAndDiastolicConditionPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.SystolicAndDiastolicConditionPopUpImage,
            AppPopUpAntiTrackingConstants.SystolicAndDiastolicConditionPopUpImage);

        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.SystolicAndDiastolicConditionPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.SystolicAndDiastolicConditionPopUpLabel);

        // As in the other vitals popups, CommonPopUpButton fills the first two slots, and the
        // popup-specific key comes last.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.SystolicAndDiastolicConditionPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
