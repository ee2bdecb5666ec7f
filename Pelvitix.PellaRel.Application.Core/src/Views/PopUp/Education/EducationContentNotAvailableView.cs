using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Education;

/// <summary>
/// The education content could not be had: the popup gives the error code and closes with its button.
/// </summary>
public class EducationContentNotAvailableView : PopUpBase
{
    private static CommonPopUp GetCommonPopup(object? param = null)
    {
        var button = new PopUpButton(Core.Resources.Strings.Popup_OK_Button_Title, Core.Resources.Strings.Popup_OK_Button_Title, null);
        PopUpLabel? lblErrorCode = null;
        if (param is ErrorCodeContainer errorCodeContainer)
        {
            lblErrorCode = new PopUpLabel(ResourcePopUp.Code, false, ResourcePopUp.Code, null, TextType.Text, false, false, (int)errorCodeContainer.ErrorCode);
        }

        return CommonPopUp.GetSingleButtonPopupWithDescription(null, null, null, button, lblErrorCode);
    }
}
