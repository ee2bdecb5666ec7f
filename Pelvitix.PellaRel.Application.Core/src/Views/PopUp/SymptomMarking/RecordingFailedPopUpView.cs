/*
 * Builds a one-button failure popup whose image, title, description and button all come from the
 * FailAutoSan keys.
 */
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Infrastructure.Repository.FileName;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SymptomMarking;

[ExcludeFromCodeCoverage]
public class RecordingFailedPopUpView : PopUpBase
{
    /// <summary>
    /// Takes no arguments and creates new objects on each call, so every call returns a fresh popup
    /// with identical content.
    /// </summary>
    private static CommonPopUp GetCommonPopup()
    {
        var popUpImageOne = new PopUpImage(ImageFileNames.FailAutoSanImage, ImageFileNames.FailAutoSanImage);
        var lblTitle = new PopUpLabel(FileNames.FailAutoSanTitle, false, FileNames.FailAutoSanTitle);
        var lblDescription = new PopUpLabel(FileNames.FailAutoSanDescription, false, FileNames.FailAutoSanDescription);
        // Unlike the first two arguments, the third is FailAutoSanOk rather than
        // FailAutoSanCancel.
        var buttonCancel = new PopUpButton(FileNames.FailAutoSanCancel, FileNames.FailAutoSanCancel, FileNames.FailAutoSanOk);
        // null is passed for the factory's last parameter.
        return CommonPopUp.GetSingleButtonPopupWithDescription(popUpImageOne, lblTitle, lblDescription, buttonCancel, null);
    }
}
