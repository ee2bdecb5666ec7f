/*
 * Assembles the single-button popup for entering a mobile number in message preferences. It takes
 * one image, one label and one button from AppPopUpAntiTrackingConstants keys and passes them to
 * CommonPopUp.GetSingleButtonPopup.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.MyProfile;

public class MessagePreferencesEnterMobilePhoneNumberPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage =
            new PopUpImage(AppPopUpAntiTrackingConstants.MessagePreferencesEnterMobilePhoneNumberPopUpImage,
                AppPopUpAntiTrackingConstants.MessagePreferencesEnterMobilePhoneNumberPopUpImage);

        PopUpLabel popUpLabel = new PopUpLabel(
            AppPopUpAntiTrackingConstants.MessagePreferencesEnterMobilePhoneNumberPopUpLabel,
            false,
            AppPopUpAntiTrackingConstants.MessagePreferencesEnterMobilePhoneNumberPopUpLabel);

        // The first two arguments are the shared CommonPopUpButton key. Only the third argument is
        // specific to this popup, so it is the only one that changes from screen to screen.
        PopUpButton popUpButton =
            new PopUpButton(
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.CommonPopUpButton,
                AppPopUpAntiTrackingConstants.MessagePreferencesEnterMobilePhoneNumberPopUpButton);

        return CommonPopUp.GetSingleButtonPopup(popUpImage, popUpLabel, popUpButton);
    }
}
