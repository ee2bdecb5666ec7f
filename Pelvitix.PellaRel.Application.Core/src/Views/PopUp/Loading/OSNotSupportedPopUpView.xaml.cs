/*
 * Builds the content of a pop-up for an unsupported operating system: a top image, a title, a
 * drop-down image with a show-more label, and help text. These go to the CommonPopUp factory that
 * creates a pop-up with no buttons.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Microsoft.Maui;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Loading;

public class OSNotSupportedPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage screenTopImage = new PopUpImage(Constants.OSNotSupportedTopImage);
        // Only the title gets Constants.PellaRelMaxLineLength and TextType.Text; the other labels
        // pass just their text, false and that text again.
        PopUpLabel title = new PopUpLabel(Constants.OSNotSupportedTitle, false, Constants.OSNotSupportedTitle, Constants.PellaRelMaxLineLength, TextType.Text);
        PopUpImage showMoreImage = new PopUpImage(Constants.DropDownImage, Constants.DropDownImage);
        PopUpLabel showMoreLabel = new PopUpLabel(Constants.OSNotSupportedShowMore, false, Constants.OSNotSupportedShowMore);
        PopUpLabel helpText = new PopUpLabel(Constants.OSNotSupportedHelpText, false, Constants.OSNotSupportedHelpText);
        return CommonPopUp.GetNoButtonPopupWithDescriptionAndHelp(screenTopImage, title, showMoreImage, showMoreLabel, helpText);
    }
}
