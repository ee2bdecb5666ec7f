using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;

/// <summary>
/// Another version's description of this popup (other label styles and help items); kept out of the build.
/// </summary>
public partial class SignUpInvalidInstrumentTypePopUpView
{
    /// <summary>
    /// Get common pop up view
    /// </summary>
    /// <returns><see cref="CommonPopUp" /> common pop up view</returns>
    private static CommonPopUp GetCommonPopup(int httpError)
    {
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Resources.Strings.SignUp_InvalidInstrument_PopUp_Title, isButtonText: true, helpItemId: 2, textType: TextType.Semibold03);
        var description = new PopUpLabel(Resources.Strings.SignUp_InvalidInstrument_PopUp_Description, isButtonText: true, helpItemId: 3, textType: TextType.Regular14);
        var buttonGroup = new PopUpButton
        (Resources.Strings.SignUp_InvalidInstrument_PopUp_Btn_Reenter_Serial_Number, Resources.Strings.SignUp_InvalidInstrument_PopUp_Btn_Reenter_Serial_Number);
        return GetSingleButtonPopupWithDescription(image, title, description, buttonGroup);
    }
}
