/*
 * Backs the maximum-entries pop-up. Cancel just closes it. Continue closes it and then opens the
 * navigate-to-select-symptom pop-up, so one pop-up is swapped for the next.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class MaxEntryReachedPopUpViewModel : ViewModelBase
    {
        public ICommand MaxEntryPopupContinueCommand => new Command(PopupOkCommandExecute);

        public ICommand MaxEntryPopupCancelCommand => new Command(() => v_PopUpService.ClosePopUp());

        public MaxEntryReachedPopUpViewModel() { }

        /// <summary>
        /// The current pop-up is closed before the follow-up pop-up is requested.
        /// </summary>
        private void PopupOkCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            v_PopUpService.GeneratePopUp(PopUpNames.NavigateToSelectSymptomPopUp);
        }
    }
}
