/*
 * Assembles the resend-email sign-up pop-up from an error-type image, a title, a description and
 * one button, and combines them with the base single-button-with-description helper.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;

public partial class SignUpResendEmailPopUpView : PopUpBase
{
    /// <summary>
    /// Get common pop up view
    /// </summary>
    /// <returns><see cref="CommonPopUp" /> common pop up view</returns>
    private static CommonPopUp GetCommonPopup()
    {
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Core.Resources.Strings.SignUp_ReSendEmail_PopUp_Title);
        var description =
            new PopUpLabel(Core.Resources.Strings.SignUp_ReSendEmail_PopUp_Description);
        // Uses the shared OK title resource rather than a sign-up specific string, and passes it
        // for both button arguments.
        var buttonGroup = new PopUpButton(Core.Resources.Strings.Popup_OK_Button_Title,
            Core.Resources.Strings.Popup_OK_Button_Title);
        return GetSingleButtonPopupWithDescription(image, title, description, buttonGroup);
    }
}
