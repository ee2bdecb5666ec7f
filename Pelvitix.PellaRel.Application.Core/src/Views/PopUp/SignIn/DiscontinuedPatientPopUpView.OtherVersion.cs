/*
 * Describes the sign-in popup for a discontinued patient. It combines an alert image, a title and
 * a description from Resources.Strings, and one button, and passes them to
 * GetSingleButtonPopupWithDescription.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn;

/// <summary>
/// Another version's description of this popup (other label styles and help items); kept out of the build.
/// </summary>
public partial class DiscontinuedPatientPopUpView
{
    private static CommonPopUp GetCommonPopup(int httpError)
    {
        var image = new PopUpImage(PopUpViewConstants.AlertErrorType, PopUpViewConstants.AlertErrorType);
        // The labels use named arguments, so their order in the call does not matter. The title
        // gets helpItemId 8 and the description helpItemId 6, and both set isButtonText.
        var title = new PopUpLabel(Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Title, textType: TextType.Semibold03, isButtonText: true, helpItemId: 8);
        var description =
            new PopUpLabel(Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Description, textType: TextType.Regular14, helpItemId: 6,isButtonText: true);
        var buttonGroup = new PopUpButton(Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Button_Title,
            Resources.Strings.SignIn_DiscontinuedPatient_PopUp_Button_Title);
        // This call has no CommonPopUp prefix, unlike the other factories in these popups.
        return GetSingleButtonPopupWithDescription(image, title, description, buttonGroup);
    }
}
