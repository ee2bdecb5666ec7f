/*
 * Builds the popup shown when notification permission is off, in a class derived from PopUpBase.
 * The private static helper builds an icon, a title, an illustration, a description, a help line
 * and one primary-themed button from shared resources, then passes them to CommonPopUp's
 * single-button factory. Its layout matches the background-refresh popup, but the image and text
 * resources differ.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui;
using AppTheme = Pelvitix.PellaRel.Application.Core.Services.Common.AppTheme;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Notification;

public class NotificationPermissionOffPopUpView : PopUpBase
{
    /// <summary>
    ///     Gets the Common Popup which is currently used to show Notification Off Popup.
    /// </summary>
    /// <returns>the Common Popup.</returns>
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage(ImageResources.NotificationPermissionOffIcon, StringResources.CommonNotificationTitle);
        var popUpTitle = new PopUpLabel(StringResources.CommonNotificationTitle, false, null, StringResources.GenericPopUpTypeFaceStyle, TextType.Text, false, false, 0);
        var popUpContentImage = new PopUpImage(ImageResources.NotificationOffPopupIllustration, ImageResources.NotificationOffPopupIllustration);
        // Unlike the other labels, the description passes two different strings as its first and
        // third arguments: a general turn-on message and an Android-specific one.
        var popUpDescription = new PopUpLabel(StringResources.TurnONNotificationToContinueDescription, false, StringResources.TurnONAndroidNotificationDescription, null, TextType.Text, false, false, 0);
        var popUpHelpTextLabel = new PopUpLabel(StringResources.AboutNotificationPermissionSettings, false, StringResources.AboutNotificationPermissionSettings, null, TextType.Text, false, false, 0);
        var popUpButton = new PopUpButton(StringResources.CommonNotificationSettings, StringResources.CommonNotificationSettings, AppTheme.Primary);
        // The arguments keep the same order as the background-refresh popup's factory call, with
        // null in the last slot.
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(popUpImage, popUpTitle, popUpContentImage, popUpDescription, popUpHelpTextLabel, popUpButton, null);
    }
}
