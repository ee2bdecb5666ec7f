/*
 * Returns the single-button popup for data that could not be sent. It is built from literal key
 * strings rather than constants.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

/// <summary>
/// Another version's description of this popup (other label styles and help items); kept out of the build.
/// </summary>
public partial class UnableToSendYourDataPopUpView
{
    private static CommonPopUp GetCommonPopup(int id)
    {
        var image = new PopUpImage("error_popup_big_icon", "error_popup_big_icon");
        // The title label passes true as its second argument and ends with true, true and 2. The
        // description instead uses the named containImageSpan, containUnderline and maxLines: 2.
        var popUpTitleTypeLabel = new PopUpLabel("unable_to_send_the_data_popup_title", true, "unable_to_send_the_data_popup_title", null, TextType.Subheading, true, true, 2);
        var popUpDescTypeLabel = new PopUpLabel("unable_to_send_the_data_popup_message", true, "unable_to_send_the_data_popup_message", null, TextType.Description, containImageSpan: true, containUnderline: true, maxLines: 2);
        var popUpButton = new PopUpButton("notification_alert_close_btn", "notification_alert_close_btn", "close_app_ret");
        // Named arguments map each part to its parameter explicitly. buttonSecondary is null, so
        // only one button is supplied.
        return CommonPopUp.GetSingleButtonPopupWithDescription(
                image: image, titleTypeLabel: popUpTitleTypeLabel, descTypeLabel: popUpDescTypeLabel,
                buttonPrimary: popUpButton,
                buttonSecondary: null);
    }
}
