/*
 * Puts together this view's popup content, an image, a label and one button drawn from
 * AppPopUpAntiTrackingConstants, and joins them through CommonPopUp.GetSingleButtonPopup. As a
 * private static method, the builder uses no state of the PopUpBase instance.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyVitals;

public class WeightAllowableRangeLbsPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(
            AppPopUpAntiTrackingConstants.WeightAllowableRangeLbsPopUpImage,
            AppPopUpAntiTrackingConstants.WeightAllowableRangeLbsPopUpImage);

        // The label passes its constant twice, first and last, with the middle flag left false.
        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.WeightAllowableRangeLbsPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.WeightAllowableRangeLbsPopUpLabel);

        // As in every popup view here, the first two button arguments are the shared
        // CommonPopUpButton entry.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.WeightAllowableRangeKgsPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
