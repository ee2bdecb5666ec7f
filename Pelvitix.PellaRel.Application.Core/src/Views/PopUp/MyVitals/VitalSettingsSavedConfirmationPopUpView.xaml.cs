/*
 * Makes the popup content for this view as three parts, an image, a label and a single button, all
 * keyed by AppPopUpAntiTrackingConstants entries and handed to CommonPopUp.GetSingleButtonPopup.
 * Being static, the builder depends on no state of the PopUpBase instance.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class VitalSettingsSavedConfirmationPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.VitalSettingsSavedConfirmationPopUpImageSetting,
            AppPopUpAntiTrackingConstants.VitalSettingsSavedConfirmationPopUpImageSetting);

        // The same label constant goes in the first and last positions, and the middle flag stays
        // false as in the other popups.
        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.VitalSettingsSavedConfirmationPopUpLabelSetting,
            false,
            AppPopUpAntiTrackingConstants.VitalSettingsSavedConfirmationPopUpLabelSetting);

        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.VitalSettingsSavedConfirmationPopUpButton);

        // The image, label and button passed here are new objects on every call.
        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
