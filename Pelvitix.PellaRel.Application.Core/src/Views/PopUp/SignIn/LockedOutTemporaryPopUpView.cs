/*
 * Builds the popup shown when sign-in is temporarily locked out. It combines a warning image, a
 * title, a description and a single Okay button, all taken from resource text IDs, and passes them
 * to CommonPopUp.GetSingleButtonPopupWithDescription.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;

using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.UIControls.Images.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

/// <summary>
/// Derives from PopUpBase and holds only the private static factory below, which creates new image,
/// label and button objects on every call.
/// </summary>
public class LockedOutTemporaryPopUpView : PopUpBase
{
    /// <summary>
    /// Gets the static instance of the popup to diplay.
    /// </summary>
    /// <returns>The common popup.</returns>
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        PopUpLabel popUpCommonIdentifierLabel = new PopUpLabel(TextIDConstants.Lockout_Temporarily_PopUp_Title, Title: TextIDConstants.Lockout_Temporarily_PopUp_Title);
        // The description uses the phone-and-tablet text ID, both as the label's identifier and as
        // its Text.
        PopUpLabel popUpDescriptionLabel = new PopUpLabel(TextIDConstants.Lockout_Temporarily_PopUp_PhoneAndTablet_Text, Text: TextIDConstants.Lockout_Temporarily_PopUp_PhoneAndTablet_Text);
        PopUpButton popUpRetryButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
        return CommonPopUp.GetSingleButtonPopupWithDescription(popUpImage, popUpCommonIdentifierLabel, popUpDescriptionLabel, popUpRetryButton);
    }
}
