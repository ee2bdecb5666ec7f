using CommunityToolkit.Mvvm.ComponentModel;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ToolTip = Pelvitix.PellaRel.Application.Core.Services.PopUpService.ToolTip;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// SymptomChooseOneAnswerViewModel View Model class to show symptoms question
    /// </summary>
    public class SymptomChooseOneAnswerViewModel : ViewModelBase
    {
        #region --- Members ---
        /// <summary>
        /// SymptomMarkingViewModel member
        /// </summary>
        private SymptomMarkingViewModel symptomMarkingViewModel;

        /// <summary>
        /// SymptomCheckBoxListSize _isListBoxSizeChanged
        /// </summary>
        private bool _isListBoxSizeChanged = false;

        /// <summary>
        /// Symptomview model base member
        /// </summary>
        private readonly SymptomMarkingBaseViewModel symptomMarkingBaseViewModel;

        /// <summary>
        /// Symptom marking question member
        /// </summary>
        private PatientSymptomsJournalQuestion symptomMarkingQuestionType2 = new();

        /// <summary>
        /// SymptomCheckBoxListAnswers member
        /// </summary>
        private ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>> symptomMarkingQuestionType2Answers = new();

        /// <summary>
        /// command to fire whe the answer selected
        /// </summary>
        private ICommand? makeCheckBoxVisibleCommand;

        /// <summary>
        /// The cancel command
        /// </summary>
        private ICommand? cancelCommand;

        /// <summary>
        /// The next step command to nevigate to next page
        /// </summary>
        private ICommand? nextStepCommand;
        /// <summary>
        /// OpenEmergencyStatementCommand
        /// </summary>
        private ICommand? openEmergencyStatementCommand;

        /// <summary>
        /// Holds tooltip command
        /// </summary>
        private ICommand? toolTipCommand;
        #endregion

        #region --- Constructor ---

        /// <summary>
        /// Constructor
        /// </summary>
        public SymptomChooseOneAnswerViewModel()
        {
            symptomMarkingBaseViewModel = ViewModelLocator.Resolve<SymptomMarkingBaseViewModel>();
            MakeCheckBoxVisibleCommand = new Command(MakeCheckBoxVisible);
            CancelCommand = new Command(CancelFunction);
            NextStepCommand = new Command(NextStepFunction);
            OpenEmergencyStatementCommand = new Command(OpenEmergencyeStatement);
            v_PellaRelUser.StopDeviceCommunicationStatusCheckTimer();
            ToolTipCommand = new Command<ToolTipParams>(OnDisPlayToolTip);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="symptomMarkingBaseViewModel"></param>
        internal SymptomChooseOneAnswerViewModel(SymptomMarkingBaseViewModel symptomMarkingBaseViewModel)
        {
            this.symptomMarkingBaseViewModel = symptomMarkingBaseViewModel;
        }

        #endregion

        #region --- Life Cycle ---

        /// <summary>
        /// Method to handle when screen is appearing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            ToggleScreenLockSettings(true);
        }

        /// <summary>
        /// Method to handle when screen is disappearing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            ToggleScreenLockSettings(false);
        }
        #endregion

        #region --- Properties ---

        /// <summary>
        /// SymptomListBox property
        /// </summary>
        public bool IsListBoxSizeChanged
        {
            get { return _isListBoxSizeChanged; }
            set { SetProperty(ref _isListBoxSizeChanged, value); }
        }

        /// <summary>
        /// command to fire when of the answer selected
        /// </summary>
        public ICommand? MakeCheckBoxVisibleCommand
        {
            get { return makeCheckBoxVisibleCommand; }
            set { makeCheckBoxVisibleCommand = value; }
        }

        /// <summary>
        /// cancel command
        /// </summary>
        public ICommand? CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }

        /// <summary>
        /// nextStep command
        /// </summary>
        public ICommand? NextStepCommand
        {
            get { return nextStepCommand; }
            set { nextStepCommand = value; }
        }
        /// <summary>
        /// OpenEmergencyStatementCommand
        /// </summary>
        public ICommand? OpenEmergencyStatementCommand
        {
            get { return openEmergencyStatementCommand; }
            set { openEmergencyStatementCommand = value; }
        }
        /// <summary>
        /// Tooltip
        /// </summary>
        public ICommand? ToolTipCommand
        {
            get { return toolTipCommand; }
            set { toolTipCommand = value; }
        }
        /// <summary>
        /// list of Symptom Marking Question Type2 Answers
        /// </summary>
        public ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>> SymptomMarkingQuestionType2Answers
        {
            get { return symptomMarkingQuestionType2Answers; }
            set { SetProperty(ref symptomMarkingQuestionType2Answers, value); }
        }
        /// <summary>
        /// SymptomsCheckType2 property
        /// </summary>
        public PatientSymptomsJournalQuestion SymptomMarkingQuestionType2
        {
            get { return symptomMarkingQuestionType2; }
            set { SetProperty(ref symptomMarkingQuestionType2, value); }
        }

        #endregion

        #region --- Protected methods ---
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="navigationData"></param>
        /// <returns></returns>
        public override Task InitializeAsync(object navigationData)
        {
            symptomMarkingViewModel = (SymptomMarkingViewModel)navigationData;
            SymptomMarkingQuestionType2 = symptomMarkingViewModel.SymptomMarkingQuestionType2;
            SymptomMarkingQuestionType2Answers = symptomMarkingViewModel.SymptomMarkingQuestionType2Answers;
            return Task.FromResult(false);
        }
        /// <summary>
        /// Method to navigate back to the previous screen.
        /// </summary>
        public override void GoBack()
        {
            foreach (var checkBoxItem in SymptomMarkingQuestionType2Answers)
            {
                checkBoxItem.Item2.IsSelected = false;
            }
            base.GoBack();
        }
        /// <summary>
        /// Method to handle when the answer selected. 
        /// </summary>
        /// <param name="on"></param>
        private void MakeCheckBoxVisibleFunction(object on)
        {
            var Tup = SymptomMarkingQuestionType2Answers.FirstOrDefault(xx => xx.Item1.AnswerId == (int)on);
            if (null == Tup)
            {
                return;
            }
            foreach (var item in SymptomMarkingQuestionType2Answers)
            {
                item.Item3.IsSelected = false;
                if (item.Item1.AnswerId != (int)on && !Tup.Item2.IsSelected)
                {
                    item.Item2.IsSelected = Tup.Item2.IsSelected;
                }
            }
            Tup.Item2.IsSelected = !Tup.Item2.IsSelected;
            IsListBoxSizeChanged = !IsListBoxSizeChanged;
        }
        /// <summary> Function to display PopUp when user selects cancelCommand </summary>
        private void CancelFunction()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.CancelSymptomRecordingPopUp);
        }
        /// <summary>
        /// Navigates to the symptom submit screen.
        /// </summary>
        private async Task ToggleOtherOptionFunction()
        {
            await v_NavigationService.NavigateToAsync<SymptomSubmitViewModel>(symptomMarkingViewModel, false, true);
        }
        /// <summary> Function to Emergency Statement Page </summary>
        private void OpenEmergencyeStatement()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.EmergencyStatement);
        }
        /// <summary>
        /// OnDisPlayToolTip
        /// </summary>
        /// <param name="toolTipParams"></param>
        private void OnDisPlayToolTip(ToolTipParams toolTipParams)
        {
            var id = toolTipParams.CommandParameter;
            var Tup = SymptomMarkingQuestionType2Answers.FirstOrDefault(xx => xx.Item1.AnswerId == (int)id);
            if (null != Tup)
            {
                foreach (var item in SymptomMarkingQuestionType2Answers)
                {
                    if (item.Item1.AnswerId != (int)id && !Tup.Item3.IsSelected)
                    {
                        item.Item3.IsSelected = Tup.Item3.IsSelected;
                    }
                }
            }
            else
            {
                return;
            }

            Tup.Item3.IsSelected = !Tup.Item3.IsSelected;

            var popUpService = ViewModelLocator.Resolve<IPopUpService>();
            var point = new Microsoft.Maui.Graphics.Point();
            point.X = (toolTipParams.point.X + (toolTipParams.Width / 2d)) - 6d;
            point.Y = toolTipParams.point.Y;
            var toolTip = new ToolTip("", point, Tup.Item1.AnswerDescriptionText, nameof(SymptomChooseOneAnswerViewModel), "Tooltip_" + Tup.Item1.AnswerKey);
            popUpService.AddOrUpdateToolTip(toolTip);
            IsListBoxSizeChanged = !IsListBoxSizeChanged;
        }
        /// <inheritdoc/>
        public override void HandlePlatformEvent(PlatformEvents events)
        {
            switch (events)
            {
                case PlatformEvents.AppBackGround:
                    symptomMarkingBaseViewModel.SetAppSleepState(true);
                    break;
                case PlatformEvents.AppForeGround:
                    symptomMarkingBaseViewModel.HandleOnResume();
                    symptomMarkingBaseViewModel.SetAppSleepState(false);
                    break;
            }
            base.HandlePlatformEvent(events);
        }
        #endregion

        #region ---Private Methods---
        /// <summary>
        /// Method to handle when the answer selected. 
        /// </summary>
        /// <param name="sm"></param>
        private void MakeCheckBoxVisible(object sm) { MakeCheckBoxVisibleFunction(sm); }
        /// <summary>
        /// Method to handle when the next is selected. 
        /// </summary>
        private async void NextStepFunction() { await ToggleOtherOptionFunction(); }
        #endregion
    }

}
