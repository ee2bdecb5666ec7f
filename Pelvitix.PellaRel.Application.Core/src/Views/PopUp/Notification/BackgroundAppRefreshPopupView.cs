/*
 * Builds the popup that asks the user to turn on background app refresh, in a class derived from
 * PopUpBase. The private static helper creates a notification icon, a title, an illustration, a
 * description, a help line and one primary-themed settings button from shared image and string
 * resources. It then hands them, in that order, to CommonPopUp's single-button factory. No state
 * is shared, so each call builds a fresh set of parts.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui;
using AppTheme = Pelvitix.PellaRel.Application.Core.Services.Common.AppTheme;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Notification;

public class BackgroundAppRefreshPopupView : PopUpBase
{
    /// <summary>
    /// Gets the Common Popup which is currently used to show Background App Refresh Popup.
    /// </summary>
    /// <returns>The Common Popup.</returns>
    private static CommonPopUp GetCommonPopup()
    {
        // The icon's second argument is the notification title string, while the illustration
        // below passes the same image resource twice.
        PopUpImage popUpImage = new PopUpImage(ImageResources.BackgroundAppRefreshIcon, StringResources.CommonNotificationTitle);
        PopUpLabel popUpTitle = new PopUpLabel(StringResources.CommonNotificationTitle, false, null, StringResources.GenericPopUpTypeFaceStyle, TextType.Text, false, false, 0);
        PopUpImage popUpContentImage = new PopUpImage(ImageResources.PopUpTile9, ImageResources.PopUpTile9);
        // The description and help labels pass one string as both first and third argument; the
        // title label instead passes null third and a typeface style fourth.
        PopUpLabel popUpDescription = new PopUpLabel(StringResources.BackgroundrefeshActivatePopupMessage, false, StringResources.BackgroundrefeshActivatePopupMessage, null, TextType.Text, false, false, 0);
        PopUpLabel popUpButtonDescription = new PopUpLabel(StringResources.AboutBackgroundAppRefreshSettings, false, StringResources.AboutBackgroundAppRefreshSettings, null, TextType.Text, false, false, 0);
        PopUpButton popUpButton1 = new PopUpButton(StringResources.BackgroundAppRefreshSetttings, StringResources.BackgroundAppRefreshSetttings, AppTheme.Primary);
        // The factory's arguments are positional and several share the PopUpLabel type, so
        // swapping them would still compile but put text in the wrong place; the last slot is left
        // null.
        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(popUpImage, popUpTitle, popUpContentImage, popUpDescription, popUpButtonDescription, popUpButton1, null);
    }
}
