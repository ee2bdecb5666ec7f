/*
 * Assembles the content of the "unable to send the data" error popup from an error image, a title
 * label, a description label and one close button. The static helper passes these to the
 * single-button-with-description factory on CommonPopUp and returns the result.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn
{
    public partial class UnableToSendYourDataPopUpView : PopUpBase
    {
        private static CommonPopUp GetCommonPopup()
        {
            var image = new PopUpImage("error_popup_big_icon", "error_popup_big_icon");
            var popUpTitleTypeLabel = new PopUpLabel("unable_to_send_the_data_popup_title", false, "unable_to_send_the_data_popup_title", null, default(TextType), false, false, 0);
            // The description label is built with the same trailing arguments as the title and
            // differs only in its string identifiers.
            var popUpDescTypeLabel = new PopUpLabel("unable_to_send_the_data_popup_message", false, "unable_to_send_the_data_popup_message", null, default(TextType), false, false, 0);
            var popUpButton = new PopUpButton("notification_alert_close_btn", "notification_alert_close_btn", "close_app_ret");
            return CommonPopUp.GetSingleButtonPopupWithDescription(image, popUpTitleTypeLabel, popUpDescTypeLabel, popUpButton);
        }
    }
}
