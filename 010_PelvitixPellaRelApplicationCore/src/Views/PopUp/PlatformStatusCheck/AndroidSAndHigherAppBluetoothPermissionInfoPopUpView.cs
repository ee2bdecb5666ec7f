using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;
public class AndroidSAndHigherAppBluetoothPermissionInfoPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpTitle = new PopUpLabel(AppCoreConstants.PairInfoButtonPopUpTitle, false, AppCoreConstants.PairInfoButtonPopUpTitle);
        var detailedDescriptionLabel = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, null, TextType.SubText);
        var OkButton = new PopUpButton(AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.RightArrowIcon);
        return CommonPopUp.GetSingleButtonPopupWithDescription(helpImage, helpTitle, detailedDescriptionLabel, OkButton);
    }

    private static CommonPopUp GetCommonPopup(int i)
    {
        var helpImage = new PopUpImage(AppCoreConstants.PairingInfoIcon, AppCoreConstants.PairingInfoIcon);
        var helpTitle = new PopUpLabel(AppCoreConstants.PairInfoButtonPopUpTitle, false, AppCoreConstants.PairInfoButtonPopUpTitle, null, TextType.H2, isMultiline: true, numberOfLines: 3);
        var OkButton = new PopUpButton(AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.PlatformStatusCheckDetailOkButtonForSystemsV10, AppCoreConstants.RightArrowIcon);
        var detailedDescriptionLabel = new PopUpLabel(AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, false, AppCoreConstants.PlatFormStatusCheckDetailPairingInstructionsForSystemsV10Point0, null, TextType.Information, isMultiline: true, numberOfLines: 4);
        return CommonPopUp.GetSingleButtonPopupWithDescription(helpImage, helpTitle, detailedDescriptionLabel, OkButton);
    }
}
