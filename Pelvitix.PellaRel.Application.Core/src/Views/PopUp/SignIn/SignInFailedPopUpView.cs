/*
 * Builds the sign-in failure popup from a warning image, a title label and one Okay button,
 * combined by CommonPopUp.GetSingleButtonPopup with no description label.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;
using Pelvitix.PellaRel.UIControls.Images.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

public class SignInFailedPopUpView : PopUpBase
{
    /// <summary>
    /// Gets the static instance of the popup to diplay.
    /// </summary>
    /// <returns>The common popup.</returns>
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        // The failure text ID serves as both the label's identifier and its Title, since no
        // separate description is built.
        PopUpLabel popUpCommonIdentifierLabel = new PopUpLabel(TextIDConstants.Signin_Failure_Popup_Text, Title: TextIDConstants.Signin_Failure_Popup_Text);
        // Okay with the positive button style is the popup's only button.
        PopUpButton popUpRetryButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpCommonIdentifierLabel, popUpRetryButton);
    }
}
