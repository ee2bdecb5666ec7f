/*
 * Assembles the invalid-instrument sign-up pop-up from an error-type image, a title and a
 * description taken from string resources, plus one button, and combines them with the base
 * single-button-with-description helper.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;

public partial class SignUpInvalidInstrumentTypePopUpView : PopUpBase
{
    /// <summary>
    /// Get common pop up view
    /// </summary>
    /// <returns><see cref="CommonPopUp" /> common pop up view</returns>
    private static CommonPopUp GetCommonPopup()
    {
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Core.Resources.Strings.SignUp_InvalidInstrument_PopUp_Title);
        var description = new PopUpLabel(Core.Resources.Strings.SignUp_InvalidInstrument_PopUp_Description);
        // The only button offers re-entering the serial number, and its resource string is passed
        // for both button arguments.
        var buttonGroup = new PopUpButton
            (Core.Resources.Strings.SignUp_InvalidInstrument_PopUp_Btn_Reenter_Serial_Number, Core.Resources.Strings.SignUp_InvalidInstrument_PopUp_Btn_Reenter_Serial_Number);
        return GetSingleButtonPopupWithDescription(image, title, description, buttonGroup);
    }
}
