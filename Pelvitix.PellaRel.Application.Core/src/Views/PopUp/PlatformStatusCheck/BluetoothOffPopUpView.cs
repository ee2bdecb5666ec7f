/*
 * Builds a single-button pop-up from a main image and heading, a help image and text, one
 * description label holding the Bluetooth-off message, and one button, then hands them to
 * CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

using Base;

public class BluetoothOffPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        // The main image uses the same file constant as the app Bluetooth permission pop-up, and
        // the heading uses the Bluetooth support-check heading constant.
        var mainImage = new PopUpImage(Constants.PopUpCommon, Constants.AppBluetoothPolicyPopUpFilename);
        var mainHeadingLabel = new PopUpLabel(Constants.BluetoothSupportCheckPopUpHeading, false, Constants.AppBluetoothPolicyPopUpFilename);
        var helpImage = new PopUpImage(Constants.PopUpHelp, Constants.PopUpHelp);
        var helpInfoLabel =
            new PopUpLabel(Constants.AboutAppBluetoothPopupHelpInfo, false, Constants.AboutAppBluetoothPopupHelpInfo);
        var descriptionLabel = new PopUpLabel(Constants.BluetoothOffMessage, false, Constants.BluetoothOffMessage);
        var okButton = new PopUpButton(Constants.CancelButtonText, Constants.CancelButtonText, Constants.BluetoothOffButtonIcon);

        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(helpImage, helpInfoLabel, mainImage, mainHeadingLabel, descriptionLabel, okButton);
    }
}
