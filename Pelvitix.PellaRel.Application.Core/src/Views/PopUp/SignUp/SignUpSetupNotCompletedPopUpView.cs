/*
 * Assembles the setup-not-completed sign-up pop-up from two content groups. One is an info-type
 * image with the setup title and an optional error description. The other is an error-type image
 * with the something-wrong title, description and button. Both groups go to the base helper that
 * adds help content.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;

public partial class SignUpSetupNotCompletedPopUpView : PopUpBase
{
    /// <summary>
    /// Get common pop up view
    /// </summary>
    /// <returns><see cref="CommonPopUp" /> common pop up view</returns>
    private static CommonPopUp GetCommonPopup(object param = null)
    {
        var imageError = new PopUpImage(PopUpViewConstants.AlertInfoType);
        var titleError = new PopUpLabel(Core.Resources.Strings.SignUp_SetupNotCompleted_PopUp_Title);
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Core.Resources.Strings.SignUp_SomethingWrong_PopUp_Title);
        var description =
            new PopUpLabel(Core.Resources.Strings.SignUp_SomethingWrong_PopUp_Description);
        var buttonGroup = new PopUpButton
            (Core.Resources.Strings.SignUp_SomethingWrong_PopUp_Button_Title, Core.Resources.Strings.SignUp_SomethingWrong_PopUp_Button_Title);

        // Stays null unless param is an ErrorCodeContainer, so the default null call builds no
        // error description.
        PopUpLabel descriptionError = null;
        if (param is ErrorCodeContainer errorContainer)
        {
            // With HttpErrorAvailable the container's HTTP status is shown, so an HttpErrorCode of
            // 404 reaches the label as 404. Otherwise the ErrorCode enum value is cast to int and
            // passed through the same httpErrorCode argument.
            if (errorContainer.ErrorCode == ErrorCodes.HttpErrorAvailable)
            {
                descriptionError =
                    new PopUpLabel(Core.Resources.Strings.SignUp_SetupNotCompleted_PopUp_Description, httpErrorCode: errorContainer.HttpErrorCode);
            }
            else
            {
                descriptionError =
                    new PopUpLabel(Core.Resources.Strings.SignUp_SetupNotCompleted_PopUp_Description, httpErrorCode: (int)errorContainer.ErrorCode);
            }
        }
        return GetSingleButtonPopupWithDescriptionAndHelp(imageError, titleError, image, title, description,
            buttonGroup, descriptionError);
    }
}
