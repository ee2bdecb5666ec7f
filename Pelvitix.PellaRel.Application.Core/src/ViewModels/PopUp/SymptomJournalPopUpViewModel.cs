/*
 * Backs a symptom journal popup with two actions. One closes the popup and then navigates to the
 * symptom selection screen. The other only closes the popup. Both use the popup and navigation
 * services inherited from ViewModelBase.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PopUp;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class SymptomJournalPopUpViewModel : ViewModelBase
    {
        #region ICommand
        public ICommand NavigateToSelectSymptomCommand => new Command(async () => await PopupOkCommandExecute());

        public ICommand ClosePopUpCommand => new Command(() => ClosePopupCommandExecute());


        #endregion

        #region Constructor
        public SymptomJournalPopUpViewModel()
        {

        }

        #endregion

        #region Methods
        private async Task PopupOkCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            // The popup is closed before navigating, so it is dismissed before the selection page
            // is pushed. Null means no navigation data is passed.
            await v_NavigationService.NavigateToAsync<SelectSymptomsViewModel>(null, false, true);
        }

        private void ClosePopupCommandExecute()
        {
            v_PopUpService.ClosePopUp();
        }

        #endregion
    }
}
