/*
 * Closes the current pop-up, then unwinds navigation back to the symptom journal main screen; the
 * navigation is awaited, so the command's task finishes only after the stack is unwound.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class AddSymptomDetailPopUpViewModel : ViewModelBase
    {
        public ICommand NavigateToSymptomJournalMainCommand => new Command(async () => await NavigateToSymptomJournalMain());

        public AddSymptomDetailPopUpViewModel() { }
        private async Task NavigateToSymptomJournalMain()
        {
            v_PopUpService.ClosePopUp();
            await v_NavigationService.RemoveUpToAsync<SymptomJournalMainViewModel>();
        }
    }
}
