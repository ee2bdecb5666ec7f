/*
 * Assembles the discontinued-patient sign-in pop-up from an error-type image, a title, a
 * description and one button, each built from string resources, and passes them to the base helper
 * that lays out a single-button pop-up with description.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

public partial class DiscontinuedPatientPopUpView : PopUpBase
{
    /// <summary>
    /// Get common pop up view
    /// </summary>
    /// <returns><see cref="CommonPopUp" /> common pop up view</returns>
    private static CommonPopUp GetCommonPopup()
    {
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        var title = new PopUpLabel(Core.Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Title);
        var description = new PopUpLabel(Core.Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Description);
        // The button's resource string fills both button arguments.
        var buttonGroup = new PopUpButton(Core.Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Button_Title,
            Core.Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Button_Title);
        return GetSingleButtonPopupWithDescription(image, title, description, buttonGroup);
    }
}
