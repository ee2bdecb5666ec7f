/*
 * Builds the content of a one-button popup from an image, a label and a button, each made from
 * entries of AppPopUpAntiTrackingConstants and joined by CommonPopUp.GetSingleButtonPopup. The
 * view adds only this private static builder to PopUpBase, so it reads no instance state.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyProfile;

public class MessagePreferencesEmailSentConfirmationPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage =
            new PopUpImage(AppPopUpAntiTrackingConstants.MessagePreferencesEmailSentConfirmationPopUpImage,
                AppPopUpAntiTrackingConstants.MessagePreferencesEmailSentConfirmationPopUpImage);

        // The label's own constant fills both its first and third arguments, with false fixed
        // between them.
        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.MessagePreferencesEmailSentConfirmationPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.MessagePreferencesEmailSentConfirmationPopUpLabel);

        // Only the third argument belongs to this popup; the first two are the CommonPopUpButton
        // entry that every popup view here passes.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.MessagePreferencesEmailSentConfirmationPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
