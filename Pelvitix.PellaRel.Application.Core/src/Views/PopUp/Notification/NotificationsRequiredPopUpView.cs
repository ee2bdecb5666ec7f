using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Microsoft.Maui;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Notification;

/// <summary>
/// The popup that asks for notifications before the phone asks for the permission; its view model
/// closes it, or opens the help.
/// </summary>
public class NotificationsRequiredPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImage = new PopUpImage(ImageResources.NotificationPermissionOffIcon, StringResources.CommonNotificationTitle);
        var popUpTitle = new PopUpLabel(StringResources.CommonNotificationTitle, false, StringResources.CommonNotificationTitle);
        var popUpDescription = new PopUpLabel(StringResources.TurnONNotificationToContinueDescription, false, StringResources.TurnONNotificationToContinueDescription, null, TextType.Text);
        var popUpHelpTextLabel = new PopUpLabel(StringResources.AboutNotificationPermissionSettings, false, StringResources.AboutNotificationPermissionSettings, null, TextType.Text);
        var popUpButton = new PopUpButton(AppResources.Ok, AppResources.Ok, null);
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(null, popUpHelpTextLabel, popUpImage, popUpTitle, popUpDescription, popUpButton);
    }
}
