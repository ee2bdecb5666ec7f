/*
 * Builds the no-network popup and chooses its buttons by the mobile platform reported by the
 * ICrossPlatformService resolved through ViewModelLocator. If the optional parameter is an
 * ErrorCodeContainer, a label carrying its error code is added; any other value, or none, leaves
 * that label null. Both branches pass the same image, title, description and sub-footer parts to
 * CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp and differ only in their buttons.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.UIControls.Images.Common;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

public class NetworkConnectivityPopUpView : PopUpBase
{
    /// <summary>
    /// Gets the static instance of the popup to diplay.
    /// </summary>
    /// <returns>The common popup.</returns>
    private static CommonPopUp GetCommonPopup(object? param = null)
    {
        // The platform is resolved and read on each call so the branch below can pick the button
        // set.
        var mobilePlatform = ViewModelLocator.Resolve<ICrossPlatformService>().GetMobilePlatform();
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.NoNetwork, ImageIconConstants.NoNetwork);
        // The title label carries a second, Android-specific text ID next to the generic title ID.
        PopUpLabel popUpCommonIdentifierLabel = new PopUpLabel(TextIDConstants.NetworkConnectivity_Title, Title: TextIDConstants.NetworkConnectivity_Title, PlatformSpecificIdentifier: TextIDConstants.NetworkConnectivity_Title_Android);
        PopUpImage popUpsubFooterImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        PopUpLabel popUpDescriptionLabel = new PopUpLabel(TextIDConstants.NetworkConnectivity_Description, Text: TextIDConstants.NetworkConnectivity_Description);
        PopUpLabel popUpsubFooterLabel = new PopUpLabel(TextIDConstants.NetworkConnectivity_SubFooter, Text: TextIDConstants.NetworkConnectivity_SubFooter);
        PopUpLabel? popUpPlatformLabel = null;
        // The as cast yields null for a null param or any other type, so the error-code label is
        // then skipped.
        var errorCodeContainer = param as ErrorCodeContainer;
        if (errorCodeContainer is not null)
        {
            // The container's error code is cast to int and passed as the label's last argument.
            popUpPlatformLabel = new PopUpLabel(TextIDConstants.ErrorCodes_On_Open_Popup, false, TextIDConstants.ErrorCodes_On_Open_Popup, null, Microsoft.Maui.TextType.Text, false, false, (int)errorCodeContainer?.ErrorCode);
        }
        // On Android the popup gets a Retry button with RetryNetworkButtonStyle and then an Okay
        // button. On other platforms a single Okay button fills the first slot and null is passed
        // for the second.
        if (mobilePlatform == MobilePlatform.Android)
        {
            PopUpButton retrynetworkButtonAndroid = new PopUpButton(TextIDConstants.Retry, TextIDConstants.Retry, StyleIdConstants.RetryNetworkButtonStyle);
            PopUpButton okButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
            return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpCommonIdentifierLabel, popUpsubFooterImage, popUpDescriptionLabel, popUpsubFooterLabel, retrynetworkButtonAndroid, okButton, popUpPlatformLabel);
        }
        else
        {
            PopUpButton retrynetworkButtonIOs = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
            return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpCommonIdentifierLabel, popUpsubFooterImage, popUpDescriptionLabel, popUpsubFooterLabel, retrynetworkButtonIOs, null, popUpPlatformLabel);
        }
    }
}
