/*
 * Returns this view's popup content from a fixed image, label and button, each taken from
 * AppPopUpAntiTrackingConstants, and combines them with CommonPopUp.GetSingleButtonPopup. Nothing
 * is read from the PopUpBase instance, since the builder is private and static.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class VitalsSavedConfirmationPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.VitalsSavedConfirmationPopUpImageSetting,
            AppPopUpAntiTrackingConstants.VitalsSavedConfirmationPopUpImageSetting);

        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.VitalsSavedConfirmationPopUpLabelSetting,
            false,
            AppPopUpAntiTrackingConstants.VitalsSavedConfirmationPopUpLabelSetting);

        // The button shares its first two arguments with all the popup views here, and its third
        // argument is this view's own constant.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.VitalsSavedConfirmationPopUpButtonSetting);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
