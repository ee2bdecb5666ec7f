/*
 * Builds the popup for a sign-up whose setup was not completed. It has two image-and-title pairs,
 * a description, one button, and an optional label that carries an error code. The branch below
 * decides which code that label gets, based on the container's ErrorCode.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;

/// <summary>
/// Another version's description of this popup (other label styles and help items); kept out of the build.
/// </summary>
public partial class SignUpSetupNotCompletedPopUpView
{
    private static CommonPopUp GetCommonPopup(object param, int httpError)
    {
        // imageError is built with a single argument, unlike the two-argument images elsewhere in
        // these popups.
        var imageError = new PopUpImage(PopUpViewConstants.AlertInfoType);
        var titleError = new PopUpLabel(Resources.Strings.SignUp_SetupNotCompleted_PopUp_Title, helpItemId: 2, textType: TextType.Semibold03, isButtonText: true);
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Resources.Strings.SignUp_SomethingWrong_PopUp_Title, textType: TextType.Semibold03, isButtonText: true,helpItemId: 2 );
        var description =
            new PopUpLabel(Resources.Strings.SignUp_SomethingWrong_PopUp_Description, textType: TextType.Regular14, isButtonText: true, helpItemId: 3);
        var buttonGroup = new PopUpButton
            (Resources.Strings.SignUp_SomethingWrong_PopUp_Button_Title, Resources.Strings.SignUp_SomethingWrong_PopUp_Button_Title);

        // descriptionError stays null unless param is an ErrorCodeContainer, and a null param
        // counts as not being one.
        PopUpLabel descriptionError = null;
        if (param is ErrorCodeContainer errorContainer)
        {
            // When ErrorCode equals ErrorCodes.HttpErrorAvailable, the label carries the
            // container's HttpErrorCode, so a value such as 500 arrives unchanged. Any other
            // ErrorCode is cast to int and passed in its place.
            if (errorContainer.ErrorCode == ErrorCodes.HttpErrorAvailable)
            {
                descriptionError =
                    new PopUpLabel(Resources.Strings.SignUp_SetupNotCompleted_PopUp_Description, isButtonText: true, httpErrorCode: errorContainer.HttpErrorCode);
            }
            else
            {
                descriptionError =
                    new PopUpLabel(Resources.Strings.SignUp_SetupNotCompleted_PopUp_Description, isButtonText: true, httpErrorCode: (int)errorContainer.ErrorCode);
            }
        }
        // The arguments follow this order: the first image and title, the second image and title,
        // the description, the button, then the optional error label.
        return GetSingleButtonPopupWithDescriptionAndHelp(imageError, titleError, image, title, description,
            buttonGroup, descriptionError);
    }
}
