using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Loading;

/// <summary>
/// The app is older than the clinic's service accepts: a button that opens the app store.
/// </summary>
public class AppUpdateRequiredPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage screenTopImage = new PopUpImage(Constants.OSNotSupportedTopImage);
        PopUpButton updateButton = new PopUpButton(string.Empty, "UpdatePopUpCommand");
        return CommonPopUp.GetSingleButtonPopup(screenTopImage, null, updateButton);
    }
}
