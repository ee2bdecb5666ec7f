using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;
using Pelvitix.PellaRel.UIControls.Images.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

/// <summary>
/// The patient signed in on another phone: a button to sign-up or sign-in and one that closes.
/// </summary>
public class InProgressElsewherePopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        PopUpButton popUpOkButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
        return CommonPopUp.GetSingleButtonPopup(popUpImage, null, popUpOkButton);
    }
}
