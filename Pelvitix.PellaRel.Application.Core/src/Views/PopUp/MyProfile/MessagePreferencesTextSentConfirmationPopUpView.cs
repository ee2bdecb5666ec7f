/*
 * Assembles the message-preferences popup that confirms a text was sent. It is built from an
 * image, a label and a button keyed in AppPopUpAntiTrackingConstants and combined by
 * CommonPopUp.GetSingleButtonPopup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyProfile;

public class MessagePreferencesTextSentConfirmationPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage =
            new PopUpImage(AppPopUpAntiTrackingConstants.MessagePreferencesTextSentConfirmationPopUpImage,
                AppPopUpAntiTrackingConstants.MessagePreferencesTextSentConfirmationPopUpImage);

        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.MessagePreferencesTextSentConfirmationPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.MessagePreferencesTextSentConfirmationPopUpLabel);

        // This button shares CommonPopUpButton for its first two arguments with the other popups.
        // Its third argument, MessagePreferencesTextSentConfirmationPopUpButton, is the only part
        // unique to it.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.MessagePreferencesTextSentConfirmationPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
