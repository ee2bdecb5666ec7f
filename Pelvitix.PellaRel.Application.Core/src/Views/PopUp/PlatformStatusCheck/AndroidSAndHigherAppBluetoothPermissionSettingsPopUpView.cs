/*
 * Builds the content of a two-button pop-up about the app's Bluetooth permission settings. It
 * combines a main image and heading, a help image with help text, four HTML description labels,
 * and OK and Cancel buttons, all taken from Constants. GetCommonPopup creates each piece and
 * passes them to CommonPopUp.GetTwoButtonPopupWithMultipleDescriptionAndHelp, which assembles the
 * result. Nothing is kept between calls, so every call builds new objects.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

using Base;

public class AndroidSAndHigherAppBluetoothPermissionSettingsPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var mainImage = new PopUpImage(Constants.PopUpCommon, Constants.AppBluetoothPolicyPopUpFilename);
        var mainHeadingLabel = new PopUpLabel(Constants.AppBluetoothPermissionSettingsPopUpHeading, false, Constants.AppBluetoothPolicyPopUpFilename);
        var helpImage = new PopUpImage(Constants.PopUpHelp, Constants.PopUpHelp);
        var helpInfoLabel =
            new PopUpLabel(Constants.AboutAndroidAppBluetoothPopupHelpInfo, false, Constants.AboutAndroidAppBluetoothPopupHelpInfo);
        var okButton = new PopUpButton(Constants.OKButtonText, Constants.OKButtonText, Constants.AppBluetoothAccessButtonIcon);
        var cancelButton = new PopUpButton(Constants.CancelButtonText, Constants.CancelButtonText, Constants.AppBluetoothDoNotAccessButtonIcon);
        // Each description label passes TextType.Html, unlike the heading and help labels, so its
        // text is handled as HTML rather than plain text.
        var firstDescriptionLabel = new PopUpLabel(Constants.AppBluetoothAndroid1PopupDescription, false, Constants.AppBluetoothAndroid1PopupDescription, null, TextType.Html, false, true);
        var secondDescriptionLabel = new PopUpLabel(Constants.AppBluetoothAndroid2PopupDescription, false, Constants.AppBluetoothAndroid2PopupDescription, null, TextType.Html, false, true);
        var thirdDescriptionLabel = new PopUpLabel(Constants.AppBluetoothAndroid3PopupDescription, false, Constants.AppBluetoothAndroid3PopupDescription, null, TextType.Html, false, true);
        var fourDescriptionLabel = new PopUpLabel(Constants.AppBluetoothAndroid4PopupDescription, false, Constants.AppBluetoothAndroid4PopupDescription, null, TextType.Html, false, true);
        // The labels are passed in list order, first through fourth, so adding or reordering a
        // description means changing this list as well as the label lines above.
        var titleLabelList = new List<PopUpLabel> { firstDescriptionLabel, secondDescriptionLabel, thirdDescriptionLabel, fourDescriptionLabel };

        return CommonPopUp.GetTwoButtonPopupWithMultipleDescriptionAndHelp(helpImage, helpInfoLabel, mainImage, mainHeadingLabel, titleLabelList, okButton, cancelButton);
    }
}
