/*
 * Builds the locked-out popup from a warning image and an OK button. When the caller passes an
 * ErrorCodeContainer, an extra label carries that container's ErrorCode, cast to int, as its
 * httpErrorCode.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;
using Pelvitix.PellaRel.UIControls.Images.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

/// <summary>
/// The account is locked: the code of the reason and a button back to sign-up or sign-in.
/// </summary>
public class LockedOutPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup(object param = null)
    {
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        PopUpButton popUpOkButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
        // Any other param, including the default null, leaves popUpErrorCodeLabel null, and that
        // null is still handed to the helper.
        PopUpLabel popUpErrorCodeLabel = param is ErrorCodeContainer errorCodeContainer
            ? new PopUpLabel(TextIDConstants.ErrorCodes_On_Open_Popup, false, TextIDConstants.ErrorCodes_On_Open_Popup, httpErrorCode: (int)errorCodeContainer.ErrorCode)
            : null;
        // The title and description slots receive null, and the error-code label goes in as the
        // fifth argument, after the button.
        return CommonPopUp.GetSingleButtonPopupWithDescription(popUpImage, null, null, popUpOkButton, popUpErrorCodeLabel);
    }
}
