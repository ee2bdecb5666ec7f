/*
 * Describes the popup shown while the clinic's service is down. It has a warning image, one label
 * keyed by the view model's AvailableHours property and a single OK button, assembled by
 * CommonPopUp.GetSingleButtonPopup.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Loading;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Helpers;
using Pelvitix.PellaRel.Features.Application.Core.Resources;
using Pelvitix.PellaRel.UIControls.Images.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Loading;

/// <summary>
/// The clinic's service is down for maintenance: for how long, and a button that closes.
/// </summary>
public class CareLinkServerDownPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        PopUpImage popUpImage = new PopUpImage(ImageIconConstants.Warning, ImageIconConstants.Warning);
        // nameof ties the key to the view-model property name, so renaming AvailableHours there
        // renames it here. The second argument is true, where the fixed-text popups pass false.
        PopUpLabel availableHoursLabel = new PopUpLabel(nameof(CareLinkServerDownPopUpViewModel.AvailableHours), true, nameof(CareLinkServerDownPopUpViewModel.AvailableHours));
        PopUpButton popUpOkButton = new PopUpButton(TextIDConstants.Okay, TextIDConstants.Okay, StyleIdConstants.PositiveButtonStyle);
        return CommonPopUp.GetSingleButtonPopup(popUpImage, availableHoursLabel, popUpOkButton);
    }
}
