using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp;

/// <summary>
/// Shown when a new entry is started in a full symptom journal: continue (the oldest entry will
/// go) or cancel. The code names no texts for it, so its labels are empty.
/// </summary>
public class MaxEntryReachedPopUpView : PopUpBase
{
    private static CommonPopUp GetCommonPopup()
    {
        var popUpLabel = new PopUpLabel(string.Empty);
        var continueButton = new PopUpButton(string.Empty, null, null);
        var cancelButton = new PopUpButton(string.Empty, null, null);

        return CommonPopUp.GetTwoButtonPopup(null, popUpLabel, continueButton, cancelButton);
    }
}
