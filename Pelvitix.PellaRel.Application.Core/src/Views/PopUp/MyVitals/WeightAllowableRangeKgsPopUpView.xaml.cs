/*
 * Creates a single-button popup for this view by building an image, a label and a button from
 * AppPopUpAntiTrackingConstants entries and passing all three to CommonPopUp.GetSingleButtonPopup.
 * The builder is private and static, so no instance state is involved.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class WeightAllowableRangeKgsPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.WeightAllowableRangeKgsPopUpImage,
            AppPopUpAntiTrackingConstants.WeightAllowableRangeKgsPopUpImage);

        // The label repeats its constant in the first and third positions, with false as the fixed
        // middle argument.
        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.WeightAllowableRangeKgsPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.WeightAllowableRangeKgsPopUpLabel);

        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.WeightAllowableRangeKgsPopUpButton);

        // Each call builds fresh parts, so no image, label or button object is shared between
        // calls.
        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
