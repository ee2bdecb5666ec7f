/*
 * Assembles a pop-up for an incompatible phone from a top image, a title, body text and one
 * button, which are passed to CommonPopUp.GetSingleButtonPopupWithDescription.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Loading;


public class PhoneNotCompatiblePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage screenTopImage = new PopUpImage(Constants.DropDownImage, Constants.DropDownImage);
        PopUpLabel primaryTitle = new PopUpLabel(Constants.PhoneNotCompatibleTitle, false, Constants.PhoneNotCompatibleTitle);
        PopUpLabel primaryText = new PopUpLabel(Constants.PhoneNotCompatibleText, false, Constants.PhoneNotCompatibleText);
        // The button shows the try-again title and takes Constants.PhoneNotCompatibleImeiKey as
        // its third argument, which sets it apart from the plain labels.
        PopUpButton okButton = new PopUpButton(Constants.TryAgainButtonTitle, Constants.TryAgainButtonTitle, Constants.PhoneNotCompatibleImeiKey);
        return CommonPopUp.GetSingleButtonPopupWithDescription(screenTopImage, primaryTitle, primaryText,okButton);
    }
}
