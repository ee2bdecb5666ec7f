/*
 * Shows the symptoms and the activity answer gathered in SymptomMarkingViewModel, and starts the
 * recording from them. Cancelling and the emergency statement only open pop-ups.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// The last step before the monitor records the symptom: the symptoms and the answer chosen,
    /// and the button that records them.
    /// </summary>
    public class SymptomSubmitViewModel : ViewModelBase
    {
        private SymptomMarkingViewModel _symptomMarkingViewModel;
        private string _selectedSymptoms;
        private string _selectedAnswer;

        /// <summary>
        /// Hands the answers to the SymptomMarkingBaseViewModel the locator resolves, which starts
        /// the mark and moves to the progress screen.
        /// </summary>
        public ICommand SubmitCommand => new Command(async () => await ViewModelLocator.Resolve<SymptomMarkingBaseViewModel>().StartSymptomMarking(_symptomMarkingViewModel));

        public ICommand CancelCommand => new Command(() => v_PopUpService.GeneratePopUp(PopUpNames.CancelSymptomRecordingPopUp));

        public ICommand OpenEmergencyStatementCommand => new Command(() => v_PopUpService.GeneratePopUp(PopUpNames.EmergencyStatement));

        public string SelectedSymptoms
        {
            get => _selectedSymptoms;
            set => SetProperty(ref _selectedSymptoms, value);
        }

        public string SelectedAnswer
        {
            get => _selectedAnswer;
            set => SetProperty(ref _selectedAnswer, value);
        }

        public override Task InitializeAsync(object navigationData)
        {
            // Navigation data must be the SymptomMarkingViewModel holding the answers. Any other
            // type throws InvalidCastException, and null fails on the next line.
            _symptomMarkingViewModel = (SymptomMarkingViewModel)navigationData;
            SelectedSymptoms = _symptomMarkingViewModel.SelectedSymptoms;
            // No chosen activity leaves the answer null.
            SelectedAnswer = _symptomMarkingViewModel.SelectedActivity?.AnswerText;
            return Task.CompletedTask;
        }
    }
}
