/*
 * Builds the follow-up notification-off popup, in a class derived from PopUpBase. It reuses the
 * icon, title, illustration, description and help line of the single-button notification-off
 * popup. It swaps that popup's single button for two: a light-themed back-to-app button and a
 * primary-themed settings button. These go to CommonPopUp's two-button factory, and each call
 * builds new parts with no shared state.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui;
using AppTheme = Pelvitix.PellaRel.Application.Core.Services.Common.AppTheme;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Notification;

public class NotificationPermissionOffSettingPopUpView : PopUpBase
{
    /// <summary>
    /// Gets the Common Popup which is currently used to show Notification Off Popup after clicking setting.
    /// </summary>
    /// <returns>The Common Popup.</returns>
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(ImageResources.NotificationPermissionOffIcon, StringResources.CommonNotificationTitle);
        PopUpLabel popUpTitle = new PopUpLabel(StringResources.CommonNotificationTitle, false, null, StringResources.GenericPopUpTypeFaceStyle, TextType.Text, false, false, 0);
        PopUpImage popUpContentImage = new PopUpImage(ImageResources.NotificationOffPopupIllustration, ImageResources.NotificationOffPopupIllustration);
        PopUpLabel popUpDescription = new PopUpLabel(StringResources.TurnONNotificationToContinueDescription, false, StringResources.TurnONAndroidNotificationDescription, null, TextType.Text, false, false, 0);
        PopUpLabel popUpHelpTextLabel = new PopUpLabel(StringResources.AboutNotificationPermissionSettings, false, StringResources.AboutNotificationPermissionSettings, null, TextType.Text, false, false, 0);
        // Only this button passes separate display and accessibility strings; every other button
        // passes one string twice.
        PopUpButton popUpButton1 = new PopUpButton(StringResources.BackToAppButtonText, StringResources.BackToAppButtonAccessibilityText, AppTheme.Light);
        // The settings button reuses the background-app-refresh settings string rather than the
        // notification-settings string used by the single-button popup.
        PopUpButton popUpButton2 = new PopUpButton(StringResources.BackgroundAppRefreshSetttings, StringResources.BackgroundAppRefreshSetttings, AppTheme.Primary);
        // The light button comes before the primary one, and the trailing null fills the factory's
        // final parameter.
        return CommonPopUp.GetTwoButtonPopupWithDescriptionAndHelp(popUpImage, popUpTitle, popUpContentImage, popUpDescription, popUpHelpTextLabel, popUpButton1, popUpButton2, null);
    }
}
