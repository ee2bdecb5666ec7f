/*
 * Loads a stored symptom questionnaire for the current language, sorts its questions by type into
 * three question objects with matching answer lists, and exposes them with the commands a symptom
 * marking screen binds to. The public constructor drives the whole load: it resolves the data
 * service, derives the language key, fetches and deserializes the stored JSON, then copies each
 * question and its answers into the fields. Each answer is held as a tuple of the answer and two
 * selector flags. Only the second flag changes after loading, through the check box command, and
 * SelectedSymptoms and SelectedActivity read that flag. The internal constructor skips loading and
 * leaves the commands and data service unset.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using Newtonsoft.Json;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;

public class SymptomMarkingViewModel : ViewModelBase
{
    private readonly ISymptomQuestionnaireDataService _symptomQuestionnaireDataService;
    private PatientSymptomsQuestionnaire _questionnaire;
    private readonly SymptomMarkingBaseViewModel _symptomMarkingBaseViewModel;
    /// <summary>
    /// Tuple layout: Item1 is the copied answer; Item2 is the selection flag that the check box
    /// command toggles and the Selected properties read; Item3 always starts false and is not read
    /// by this class.
    /// </summary>
    private ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>
        _symptomMarkingQuestionType1Answers;

    private ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>
        _symptomMarkingQuestionType2Answers;

    private ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>
        _symptomMarkingQuestionType3Answers;

    /// <summary>
    /// Created empty in both constructors and later filled in place by LoadQuestion, so loading
    /// never replaces these instances; only the public setters can.
    /// </summary>
    private PatientSymptomsJournalQuestion _symptomMarkingQuestionType1;
    private PatientSymptomsJournalQuestion _symptomMarkingQuestionType2;
    private PatientSymptomsJournalQuestion _symptomMarkingQuestionType3;
    private ICommand _makeCheckBoxVisibleCommand;
    private ICommand _cancelCommand;
    private ICommand _nextStepCommand;
    private ICommand _openEmergencyStatementCommand;

    /// <summary>
    /// Builds a logger with this class as context on every access rather than caching one.
    /// </summary>
    private static ILogger Logger => Serilog.Log.Logger.ForContext<SymptomMarkingViewModel>();

    public SymptomMarkingViewModel()
    {
        _symptomMarkingQuestionType1Answers =
            new ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>();
        _symptomMarkingQuestionType2Answers =
            new ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>();
        _symptomMarkingQuestionType3Answers =
            new ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>();
        _symptomMarkingQuestionType1 = new PatientSymptomsJournalQuestion();
        _symptomMarkingQuestionType2 = new PatientSymptomsJournalQuestion();
        _symptomMarkingQuestionType3 = new PatientSymptomsJournalQuestion();
        _symptomMarkingBaseViewModel = ViewModelLocator.Resolve<SymptomMarkingBaseViewModel>();

        // Commands are created before the questionnaire loads, so they exist even if loading finds
        // nothing.
        MakeCheckBoxVisibleCommand = new Command(ShowCheckVisibility);
        CancelCommand = new Command(CancelPrompt);
        NextStepCommand = new Command(async () => await NavigateToNextStep());
        OpenEmergencyStatementCommand = new Command(OpenEmergencyStatement);

        _symptomQuestionnaireDataService =
            ApplicationContainer.Resolve<ISymptomQuestionnaireDataService>();
        // The lookup key is the two-letter language name with region, with every occurrence of the
        // culture code substring removed; if no entry is stored for the resulting key, the
        // questionnaire stays null and all three answer lists stay empty.
        var currentLanguage = TranslateExtensionForViewModel.TranslateLocalize.TwoLetterISOLanguageNameAlongWithRegion()
            .Replace(CultureCodes.UKRAINIAN_CYRILLIC_TRANSLATION, string.Empty);
        InitializeSymptomMarkingQuestionnaireType(currentLanguage);
        // Runs on every construction through this constructor, after the questionnaire has been
        // loaded.
        v_PellaRelUser.StopDeviceCommunicationStatusCheckTimer();
        Logger.LogVTDebug(@"Symptom Marking page for patient device interaction.");
    }

    /// <summary>
    /// Does no loading, creates no commands, resolves no data service and stops no timer; the
    /// collections and question objects are still non-null, so the Selected properties work on
    /// empty lists.
    /// </summary>
    internal SymptomMarkingViewModel(SymptomMarkingBaseViewModel symptomMarkingBaseViewModel)
    {
        _symptomMarkingQuestionType1Answers =
            new ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>();
        _symptomMarkingQuestionType2Answers =
            new ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>();
        _symptomMarkingQuestionType3Answers =
            new ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>();
        _symptomMarkingQuestionType1 = new PatientSymptomsJournalQuestion();
        _symptomMarkingQuestionType2 = new PatientSymptomsJournalQuestion();
        _symptomMarkingQuestionType3 = new PatientSymptomsJournalQuestion();
        _symptomMarkingBaseViewModel = symptomMarkingBaseViewModel;
    }

    /// <summary>
    /// Method which will be called when a page is appearing.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void OnPageAppearing(object sender, EventArgs e)
    {
        base.OnPageAppearing(sender, e);
        // Paired with OnPageDisappearing, which passes false, so the setting is applied only while
        // the page is shown.
        ToggleScreenLockSettings(keepScreenLocked: true);
    }

    /// <summary>
    /// Method which will be called when a page is disappearing.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void OnPageDisappearing(object sender, EventArgs e)
    {
        base.OnPageDisappearing(sender, e);
        ToggleScreenLockSettings(keepScreenLocked: false);
    }

    public override void HandlePlatformEvent(PlatformEvents events)
    {
        switch (events)
        {
            case PlatformEvents.ConfigurationChanged:
                // A configuration change shows the loader; it is hidden again when the app returns
                // to the foreground.
                _symptomMarkingBaseViewModel.HandleLoaderVisibility(true);
                break;
            case PlatformEvents.AppForeGround:
                // The connection check runs before the loader is hidden.
                _symptomMarkingBaseViewModel.HandleNoInternetConnectionPopUp();
                _symptomMarkingBaseViewModel.HandleLoaderVisibility(false);
                break;
            // Handled here as a no-op, so this event is not forwarded to the base handler as other
            // unlisted events are.
            case PlatformEvents.ReturnToForeground:
                break;
            default:
                base.HandlePlatformEvent(events);
                break;
        }
    }

    public ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>
        SymptomMarkingQuestionType1Answers
    {
        get => _symptomMarkingQuestionType1Answers;
        set => _symptomMarkingQuestionType1Answers = value;
    }

    public ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>
        SymptomMarkingQuestionType2Answers
    {
        get => _symptomMarkingQuestionType2Answers;
        set => _symptomMarkingQuestionType2Answers = value;
    }

    public ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>>
        SymptomMarkingQuestionType3Answers
    {
        get => _symptomMarkingQuestionType3Answers;
        set => _symptomMarkingQuestionType3Answers = value;
    }

    /// <summary>
    /// The symptoms chosen, one a line.
    /// </summary>
    internal string SelectedSymptoms => string.Join(Environment.NewLine, SymptomMarkingQuestionType1Answers.Where(answer => answer.Item2.IsSelected).Select(answer => answer.Item1.AnswerText));

    /// <summary>
    /// The activity chosen, or null.
    /// </summary>
    internal PatientSymptomsJournalAnswer SelectedActivity => SymptomMarkingQuestionType2Answers.FirstOrDefault(answer => answer.Item2.IsSelected)?.Item1;

    public PatientSymptomsJournalQuestion SymptomMarkingQuestionType1
    {
        get => _symptomMarkingQuestionType1;
        set => _symptomMarkingQuestionType1 = value;
    }

    public PatientSymptomsJournalQuestion SymptomMarkingQuestionType2
    {
        get => _symptomMarkingQuestionType2;
        set => _symptomMarkingQuestionType2 = value;
    }

    public PatientSymptomsJournalQuestion SymptomMarkingQuestionType3
    {
        get => _symptomMarkingQuestionType3;
        set => _symptomMarkingQuestionType3 = value;
    }

    public ICommand MakeCheckBoxVisibleCommand
    {
        get => _makeCheckBoxVisibleCommand;
        set => _makeCheckBoxVisibleCommand = value;
    }

    public ICommand CancelCommand
    {
        get => _cancelCommand;
        set => _cancelCommand = value;
    }

    public ICommand NextStepCommand
    {
        get => _nextStepCommand;
        set => _nextStepCommand = value;
    }

    public ICommand OpenEmergencyStatementCommand
    {
        get => _openEmergencyStatementCommand;
        set => _openEmergencyStatementCommand = value;
    }

    private void InitializeSymptomMarkingQuestionnaireType(string selectedLanguage)
    {
        // ParseQuestionnaire reads the _questionnaire field, so the field must be assigned first.
        _questionnaire = GetQuestions(selectedLanguage);
        ParseQuestionnaire();
    }

    private PatientSymptomsQuestionnaire GetQuestions(string selectedLanguage)
    {
        PatientSymptomsQuestionnaireStore patientSymptomsQuestionnaireStore =
            _symptomQuestionnaireDataService.FetchEntry(selectedLanguage);
        // A missing entry yields null, which makes ParseQuestionnaire return without touching any
        // list.
        if (patientSymptomsQuestionnaireStore == null)
        {
            return null;
        }

        Logger.Information("Persisted Questions found, attempting to deserialize it to load the ViewModel");
        // The store holds the questionnaire as JSON text in its PatientSymptomsQuestions property,
        // which is turned back into the object model here.
        var patientSymptomsQuestionnaire = JsonConvert.DeserializeObject<PatientSymptomsQuestionnaire>
            (patientSymptomsQuestionnaireStore.PatientSymptomsQuestions);
        return patientSymptomsQuestionnaire;
    }

    private void ParseQuestionnaire()
    {
        if (_questionnaire == null)
        {
            return;
        }

        // Null entries in the question list are skipped; the list itself is not checked for null.
        var questions = _questionnaire.PatientSymptomsQuestions.Where(questions => questions != null);
        foreach (var question in questions)
        {
            // Question types not listed are ignored. If two questions share a type, the second
            // overwrites the first's fields in the shared question object and its answers are
            // appended after the first's.
            switch (question.QuestionType)
            {
                case (int)PatientSymptomsQuestionTypes.ChooseOneQuestion:
                    LoadQuestion(question, SymptomMarkingQuestionType1, SymptomMarkingQuestionType1Answers);
                    // The property change is raised only for the choose-one case, using the
                    // translation key as the property name.
                    RaisePropertyChanged(TranslateExtension.SelectHowPatientWasFeelingDuringSymptomsTitleForUser);
                    break;

                case (int)PatientSymptomsQuestionTypes.MultiSelect:
                    LoadQuestion(question, SymptomMarkingQuestionType2, SymptomMarkingQuestionType2Answers);
                    break;

                case (int)PatientSymptomsQuestionTypes.NoneOfTheseOption:
                    LoadQuestion(question, SymptomMarkingQuestionType3, SymptomMarkingQuestionType3Answers);
                    break;
            }
        }
    }

    private void LoadQuestion(PatientSymptomsQuestion patientSymptomsQuestion,
        PatientSymptomsJournalQuestion patientSymptomsJournalQuestion,
        ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>> answerList)
    {
        // Fields are copied onto the existing question object instead of assigning a new one.
        patientSymptomsJournalQuestion.QuestionId = patientSymptomsQuestion.QuestionId;
        patientSymptomsJournalQuestion.OrderedIndex = patientSymptomsQuestion.OrderIndex;
        patientSymptomsJournalQuestion.QuestionKey = patientSymptomsQuestion.QuestionKey;
        patientSymptomsJournalQuestion.QuestionDescriptionKey = patientSymptomsQuestion.QuestionDescriptionKey;
        patientSymptomsJournalQuestion.QuestionText = patientSymptomsQuestion.QuestionText;
        patientSymptomsJournalQuestion.QuestionDescriptionText = patientSymptomsQuestion.QuestionDescriptionText;

        // Answers are appended without clearing the list, so loading the same question again would
        // duplicate them.
        PopulateAnswers(patientSymptomsQuestion, answerList);
    }

    private void PopulateAnswers(PatientSymptomsQuestion patientSymptomsQuestion,
        ObservableCollection<Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>> answerList)
    {
        foreach (var answer in patientSymptomsQuestion.Answers)
        {
            var patientSymptomsJournalAnswer = new PatientSymptomsJournalAnswer
            {
                AnswerDescriptionKey = answer.AnswerDescriptionKey,
                AnswerDescriptionText = answer.AnswerDescriptionText,
                AnswerKey = answer.AnswerKey,
                AnswerText = answer.AnswerText,
                AnswerId = answer.AnswerId,
                OrderedIndex = answer.OrderIndex
            };
            // For a question whose QuestionType equals 3, every answer starts with Item2 selected;
            // for any other type, every answer starts unselected. Item3 always starts false.
            answerList.Add(new Tuple<PatientSymptomsJournalAnswer, SymptomSelector, SymptomSelector>
                (patientSymptomsJournalAnswer,
                    new SymptomSelector
                        { IsSelected = patientSymptomsQuestion.QuestionType == 3 }, new SymptomSelector()
                        { IsSelected = false }));
        }
    }

    private void ShowCheckVisibility(object id)
    {
        // id must be a boxed int: unboxing another type throws InvalidCastException, and null
        // throws NullReferenceException. Only the type 1 answers are searched, so ids from the
        // other lists match nothing, and with duplicate ids only the first match is toggled.
        var answer = SymptomMarkingQuestionType1Answers.FirstOrDefault(xx => xx.Item1.AnswerId == (Int32)id);
        if (answer == null)
        {
            return;
        }

        // Each call flips the flag, so false becomes true and a second call on the same answer
        // makes it false again. Other answers are left as they are, so several can be selected at
        // once, and SelectedSymptoms joins them.
        answer.Item2.IsSelected = !answer.Item2.IsSelected;
    }

    private void CancelPrompt()
    {
        // Only shows the cancel popup by name; what happens after that is left to the popup
        // service.
        v_PopUpService.GeneratePopUp(PopUpNames.CancelSymptomRecordingPopUp);
    }

    private async Task NavigateToNextStep()
    {
        // Passes this instance and two flags to the navigation service when moving to the
        // choose-one answer step.
        await v_NavigationService.NavigateToAsync<SymptomChooseOneAnswerViewModel>(this, false, true);
    }

    private void OpenEmergencyStatement()
    {
        // Shows the emergency statement popup by name and changes no state here.
        v_PopUpService.GeneratePopUp(PopUpNames.EmergencyStatement);
    }
}
