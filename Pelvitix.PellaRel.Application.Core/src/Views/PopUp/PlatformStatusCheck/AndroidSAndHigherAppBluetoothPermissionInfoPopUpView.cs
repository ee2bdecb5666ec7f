/*
 * Builds a single-button pairing-help pop-up: a pairing-info icon, a title, one text description
 * of pairing instructions and an OK button with a right-arrow icon.
 * CommonPopUp.GetSingleButtonPopupWithDescription combines them, and each call creates new
 * objects.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;
public partial class AndroidSAndHigherAppBluetoothPermissionInfoPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpTitle = new PopUpLabel(AppCoreConstants.PairInfoButtonPopUpTitle, false, AppCoreConstants.PairInfoButtonPopUpTitle);
        var detailedDescriptionLabel = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, null, TextType.Text);
        // The OK button passes one constant for both of its text arguments, just as the help image
        // passes one constant for both of its arguments.
        var OkButton = new PopUpButton(AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.RightArrowIcon);
        return CommonPopUp.GetSingleButtonPopupWithDescription(helpImage, helpTitle, detailedDescriptionLabel, OkButton);
    }
}
