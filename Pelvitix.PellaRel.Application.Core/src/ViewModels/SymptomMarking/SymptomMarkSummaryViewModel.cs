/*
 * Shows one symptom mark passed in as navigation data. Deleting it removes it from the
 * symptom-marking data service by its Id before leaving the screen.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// A symptom marked on the monitor: when it occurred, the symptoms and what the patient was
    /// doing; it can be deleted, or another symptom recorded.
    /// </summary>
    public class SymptomMarkSummaryViewModel : ViewModelBase
    {
        private SymptomMarkRecord _record;

        /// <summary>
        /// Relies on InitializeAsync having set the record. The record is deleted before the page
        /// is removed, so the history list, which reloads on appearing, no longer holds it.
        /// </summary>
        public ICommand DeleteCommand => new Command(async () =>
        {
            ViewModelLocator.Resolve<ISymptomMarkingDataService>().DeleteEntry(_record.Id);
            await v_NavigationService.RemoveFromStackAsync();
        });

        public ICommand AddSymptomCommand => new Command(async () => await v_NavigationService.NavigateToAsync<SymptomMarkingViewModel>());

        public bool IsSummaryVisible => _record != null;

        public string DisplayOccuredDate => _record?.Timestamp.ToString("g");

        public string SymptomDisplayName => _record?.Symptoms;

        public string ActivityLevelResponse => _record?.ActivityLevel;

        public string WhatYouWereDoingResponse => _record?.WhatYouWereDoing;

        public override Task InitializeAsync(object navigationData)
        {
            // Data of any other type leaves the record null, so IsSummaryVisible is false and
            // every text property is null.
            _record = navigationData as SymptomMarkRecord;
            // An empty property name tells bindings that every property changed, so all the
            // computed ones refresh at once.
            RaisePropertyChanged(string.Empty);
            return Task.CompletedTask;
        }
    }
}
