using System;
using System.Linq;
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
            _symptomMarkingViewModel = (SymptomMarkingViewModel)navigationData;
            SelectedSymptoms = string.Join(Environment.NewLine, _symptomMarkingViewModel.SymptomMarkingQuestionType1Answers.Where(answer => answer.Item2.IsSelected).Select(answer => answer.Item1.AnswerText));
            SelectedAnswer = _symptomMarkingViewModel.SymptomMarkingQuestionType2Answers.FirstOrDefault(answer => answer.Item2.IsSelected)?.Item1.AnswerText;
            return Task.CompletedTask;
        }
    }
}
