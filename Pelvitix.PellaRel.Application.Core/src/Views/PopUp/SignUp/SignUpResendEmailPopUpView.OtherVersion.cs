using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;

/// <summary>
/// Another version's description of this popup (other label styles and help items); kept out of the build.
/// </summary>
public partial class SignUpResendEmailPopUpView
{
    /// <summary>
    /// Get common pop up view
    /// </summary>
    /// <returns><see cref="CommonPopUp" /> common pop up view</returns>
    private static CommonPopUp GetCommonPopup(int httpError)
    {
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Resources.Strings.SignUp_ReSendEmail_PopUp_Title,
            helpItemId: 8, textType: TextType.Title22);
        var description =
            new PopUpLabel(Resources.Strings.SignUp_ReSendEmail_PopUp_Description, textType: TextType.Regular14,
                helpItemId: 2, isButtonText: true);
        var buttonGroup = new PopUpButton(Resources.Strings.Popup_OK_Button_Title,
            Resources.Strings.Popup_OK_Button_Title);
        return GetSingleButtonPopupWithDescription(image, title, description, buttonGroup);
    }
}
