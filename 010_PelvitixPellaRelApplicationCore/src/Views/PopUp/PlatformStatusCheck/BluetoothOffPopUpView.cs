namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.PlatformStatusCheck;

using Base;

public class BluetoothOffPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var mainImage = new PopUpImage(Constants.PopUpCommon, Constants.AppBluetoothPolicyPopUpFilename);
        var mainHeadingLabel = new PopUpLabel(Constants.AppBluetoothPolicyPopUpFilename, text : Constants.BluetoothSupportCheckPopUpHeading);
        var helpImage = new PopUpImage(Constants.PopUpHelp, Constants.PopUpHelp);
        var helpInfoLabel =
            new PopUpLabel(Constants.AboutAppBluetoothPopupHelpInfo, false, Constants.AboutAppBluetoothPopupHelpInfo);
        var descriptionLabel = new PopUpLabel(Constants.BluetoothOffMessage, false, Constants.BluetoothOffMessage);
        var okButton = new PopUpButton(Constants.CancelButtonText, Constants.CancelButtonText, Constants.BluetoothOffButtonIcon);

        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(mainImage : mainImage, mainHeadingLabel : mainHeadingLabel, helpImage : helpImage, helpInfoLabel : helpInfoLabel, descriptionLabel : descriptionLabel, okButton : okButton);
    }
}
