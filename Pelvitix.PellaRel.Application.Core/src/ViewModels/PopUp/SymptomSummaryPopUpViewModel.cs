/*
 * Backs a confirmation popup for a symptom journal entry that arrives as navigation data.
 * Returning to the summary only closes the popup. Discarding deletes the entry by its Id, signals
 * a data change if the delete succeeded, closes the popup and removes the current page from the
 * navigation stack. InitializeAsync must run before a discard, because discard reads the stored
 * entry.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class SymptomSummaryPopUpViewModel : ViewModelBase
    {
        #region ICommand
        
        public ICommand DiscardSymptomCommand => new Command(() => DiscardSymptomCommandExecute());

        public ICommand ReturnToSummaryCommand => new Command(ReturnToSummaryCommandExecute);
        #endregion

        #region Private Field
        private SymptomJournalEntry symptomJournalData;
        #endregion
        #region Constructor

        #endregion

        #region Methods

        private void ReturnToSummaryCommandExecute()
        {
            v_PopUpService.ClosePopUp();
        }
        private void DiscardSymptomCommandExecute()
        {
            // Only the Id is copied into a fresh entry, so the delete request carries no other
            // fields of the shown entry.
            SymptomJournalEntry deleteModel = new SymptomJournalEntry();
            deleteModel.Id = this.symptomJournalData.Id;
            ISymptomJournalDataService _symptomJournalDataService = ApplicationContainer.Resolve<ISymptomJournalDataService>();
            if (_symptomJournalDataService.DeleteEntry(deleteModel))
            {
                // Subscribers hear about the change only when DeleteEntry reports success. The
                // popup closes and the page is removed either way.
                _symptomJournalDataService.SymptomJournalDataChangeEvent.OnNext(false);
            }
            v_PopUpService.ClosePopUp();
            v_NavigationService.RemoveFromStackAsync();
        }

        public override Task InitializeAsync(object navigationData)
        {
            symptomJournalData = (SymptomJournalEntry)navigationData;
            return Task.FromResult(false);
        }

        #endregion
    }
}
