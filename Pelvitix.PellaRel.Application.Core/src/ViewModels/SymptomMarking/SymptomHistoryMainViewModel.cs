/*
 * Lists the symptom marks stored by the symptom-marking data service, sorted newest first by
 * Timestamp and reloaded each time the page appears. Choosing a record navigates to its summary,
 * with the record itself as navigation data. After navigation, the walkthrough opens while its
 * onboarding status is NotStarted.
 */
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// The symptoms marked on the monitor, newest first; one opens its summary. The first visit
    /// shows the walkthrough of the screen.
    /// </summary>
    public class SymptomHistoryMainViewModel : ViewModelBase
    {
        private List<SymptomMarkRecord> _symptomMarks;
        private SymptomMarkRecord _selectedSymptomMark;

        public List<SymptomMarkRecord> SymptomMarks
        {
            get => _symptomMarks;
            set => SetProperty(ref _symptomMarks, value);
        }

        public SymptomMarkRecord SelectedSymptomMark
        {
            get => _selectedSymptomMark;
            set
            {
                SetProperty(ref _selectedSymptomMark, value);
                if (value != null)
                {
                    // Any non-null selection navigates, whatever SetProperty decided; the returned
                    // task is not awaited.
                    _ = v_NavigationService.NavigateToAsync<SymptomMarkSummaryViewModel>(value);
                }
            }
        }

        public override void OnPageAppearing(object sender, System.EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            // Forgets the record opened last, in the field only, so the view gets no change notice
            // for it.
            _selectedSymptomMark = null;
            SymptomMarks = ViewModelLocator.Resolve<ISymptomMarkingDataService>().AllEntries().OrderByDescending(record => record.Timestamp).ToList();
        }

        internal override void OnPageNavigated()
        {
            base.OnPageNavigated();
            // A missing onboarding provider makes the comparison false, so no walkthrough opens.
            if (ViewModelLocator.Resolve<IOnboardingStatusProvider>()?.GetOnboardingStatus(OnboardingWorkflow.SymptomMarkingHistory) == OnboardingStatus.NotStarted)
            {
                v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<SymptomHistoryMainOnBoardingViewModel>());
            }
        }
    }
}
