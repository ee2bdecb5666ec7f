using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;
using Pelvitix.PellaRel.UIControls.Images.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

/// <summary>
/// The patient's monitor is not one this app serves: a button back to sign-up or sign-in.
/// </summary>
public class InvalidMonitorTypeView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        PopUpButton popUpOkButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
        return CommonPopUp.GetSingleButtonPopup(popUpImage, null, popUpOkButton);
    }
}
