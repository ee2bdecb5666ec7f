/*
 * Builds a one-button system-unavailable popup from an icon, a title, a stop-sign image, a
 * description, help text and an optional error-code label. The label is created only when the
 * argument is an ErrorCodeContainer. Otherwise it stays null and is still passed on to the
 * factory.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Repository.FileName;
using Microsoft.Maui;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SystemUnavailable;

public class SystemTemporarilyUnavailableView : PopUpBase
{
    /// <summary>
    /// param defaults to null, so a call with no error information produces the popup without an
    /// error-code label.
    /// </summary>
    private static CommonPopUp GetCommonPopup(object? param = null)
    {
        var popUpImage = new PopUpImage(ImageFileNames.SysMntIcon, ImageFileNames.SysMntIconAccessibility);
        var lblTitle = new PopUpLabel(ImageFileNames.SysMntIconAccessibility, false, null, FileNames.PopupSystemUnavailabilityTitleAccessibility);
        var popUpImageTwo = new PopUpImage(ResourcePopUp.StopSign, ResourcePopUp.StopSign);
        var lblDescription = new PopUpLabel(ResourcePopUp.StopSignAccessibility, false, ResourcePopUp.StopSignAccessibility);
        var lblHelp = new PopUpLabel(FileNames.PopupTechnicalIssue, false, FileNames.PopupTechnicalIssue);
        var button = new PopUpButton(FileNames.PopupSystemUnavailabilityButton, FileNames.PopupSystemUnavailabilityButton, FileNames.PopupErrorCode);
        PopUpLabel? lblErrorCode = null;

        // The pattern match fails for null or for any other type, which leaves lblErrorCode null.
        if (param is ErrorCodeContainer errorCodeContainer)
        {
            // For HttpErrorAvailable, the label carries the container's HttpErrorCode instead of
            // the enum value.
            if (errorCodeContainer.ErrorCode == ErrorCodes.HttpErrorAvailable)
            {
                lblErrorCode = new PopUpLabel(ResourcePopUp.Code, false, ResourcePopUp.Code, null, TextType.Text, false, false, errorCodeContainer.HttpErrorCode);
            }
            else
            {
                // In every other case the ErrorCodes value is cast to int. For example, a member
                // whose underlying value is 3 is passed as 3.
                lblErrorCode = new PopUpLabel(ResourcePopUp.Code, false, ResourcePopUp.Code, null, TextType.Text, false, false, (int)errorCodeContainer.ErrorCode);
            }
        }

        return CommonPopUp.GetSingleButtonPopupWithDescriptionAndHelp(popUpImage, lblTitle, popUpImageTwo, lblDescription, lblHelp, button, lblErrorCode);
    }
}
