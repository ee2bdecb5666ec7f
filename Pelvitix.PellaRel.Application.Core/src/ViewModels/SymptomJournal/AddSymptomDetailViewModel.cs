using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.SymptomJournal;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using PopUpData = System.Collections.Generic.Dictionary<string, object>;
using ISymptomOptionDataService = Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services.ISymptomDataService;
using static Pelvitix.PellaRel.Application.Core.Services.PopUpService.PopUpService;
using System.Threading.Tasks;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal
{
    /// <summary>
    /// Add Symptom Detail ViewModel.
    /// </summary>
    public class AddSymptomDetailViewModel : ViewModelBase
    {
        private readonly string noneText;
        private readonly ISymptomJournalDataService sj;
        private bool showPopUp;
        List<string> selectedSymptomsList;
        private string approximateSymptomTime;
        private string selectedSymptomList;
        private string additionalNote;
        private string symptomTime;
        private string additionalNoteCharacterCountText;
        private bool isValidCharacterCount;
        private string additionalNoteErrorText;
        private List<KeyValuePair<int, string>> symptomTimeOptions;
        private DateTime symptomRecordedTime;
        private int symptomTimeId;

        private static ILogger Logger
        {
            get
            {
                return Serilog.Log.Logger.ForContext(typeof(AddSymptomDetailViewModel));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSymptomDetailViewModel"/> class.
        /// </summary>
        /// <param name="symptomJournalDataService">Inject Interface.</param>
        /// <param name="symptomOptionDataService">Inject Interface symptomOptionsDataService.</param>
        public AddSymptomDetailViewModel(ISymptomJournalDataService symptomJournalDataService = null,
            ISymptomOptionDataService symptomOptionDataService = null)
        {
            AdditionalNote = string.Empty;
            IsValidCharacterCount = true;
            this.sj = symptomJournalDataService ?? ApplicationContainer.Resolve<ISymptomJournalDataService>();
            this.SymptomTimeOptions = SymptomJournalResources.GetSystemTimeOptions();
            this.SelectedSymptomTime(this.SymptomTimeOptions[0]);
            this.noneText = TranslateExtensionForViewModel.Localize(SymptomJournalResources.None);
            this.SymptomJournalEntryCharacterCountText = string.Format(CultureInfo.InvariantCulture, TranslateExtensionForViewModel.Localize(SymptomJournalResources.SymptomDeleteAlertMessage2), 0, 250);
            this.SymptomJournalEntryErrorText = TranslateExtensionForViewModel.Localize(SymptomJournalResources.SymptomJournalEntryError);
        }

        /// <summary>
        /// Gets or sets the symptom time options.
        /// </summary>
        public List<KeyValuePair<int, string>> SymptomTimeOptions
        {
            get => symptomTimeOptions;
            set => symptomTimeOptions = value;
        }

        /// <summary>
        /// Gets or sets date and time when the symptom is recorded.
        /// </summary>
        /// <value>
        /// Date and time is of UTC timezone.
        /// </value>
        public DateTime SymptomRecordedTime
        {
            get => symptomRecordedTime;
            private set => symptomRecordedTime = value;
        }

        /// <summary>
        /// Gets or sets Symptom time id.
        /// </summary>
        public int SymptomTimeId
        {
            get => symptomTimeId;
            set => symptomTimeId = value;
        }

        /// <summary>
        /// Gets or sets Approximate Symptom time.
        /// </summary>
        public string ApproximateSymptomTime
        {
            get => approximateSymptomTime;
            set
            {
                SetProperty(ref approximateSymptomTime, value);
            }
        }

        #region BindableProperties
        /// <summary>
        /// Gets or sets the additional note.
        /// </summary>
        public string AdditionalNote
        {
            get => additionalNote;
            set
            {
                SetProperty(ref additionalNote, value);
            }
        }

        /// <summary>
        /// Gets or sets bool value of show pop up.
        /// </summary>
        public bool ShowPopUp
        {
            get => showPopUp;
            set => SetProperty(ref showPopUp, value);
        }

        /// <summary>
        /// Gets or sets selected from List.
        /// </summary>
        public string SelectedSymptomList
        {
            get => selectedSymptomList;
            set => SetProperty(ref selectedSymptomList, value);
        }

        /// <summary>
        /// Gets or sets the selected symptom time.
        /// </summary>
        public string SymptomTime
        {
            get => symptomTime;
            set => SetProperty(ref symptomTime, value);
        }

        /// <summary>
        /// Gets or sets additional notes character count text for the Symptoms journal view.
        /// Display error text on view if additional notes count is more than 250.
        /// </summary>
        public string SymptomJournalEntryCharacterCountText
        {
            get => additionalNoteCharacterCountText;
            set
            {
                SetProperty(ref additionalNoteCharacterCountText, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether enables the save button.
        /// If it is true, then only save button will be clickable.
        /// </summary>
        public bool IsValidCharacterCount
        {
            get => isValidCharacterCount;
            set => SetProperty(ref isValidCharacterCount, value);
        }

        /// <summary>
        /// Gets or sets additional notes error text for the Symptoms journal view.
        /// </summary>
        public string SymptomJournalEntryErrorText
        {
            get => additionalNoteErrorText;
            set
            {
                SetProperty(ref additionalNoteErrorText, value);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets SaveSymptomCommand.
        /// </summary>
        public ICommand SaveSymptomCommand => new Command(SaveSymptom, CanSave);

        /// <summary>
        /// Gets or sets CancelCommand.
        /// </summary>
        public ICommand CancelCommand => new Command(ClearEntries);

        /// <summary>
        /// Gets or sets SelectedTimeIdCommand.
        /// </summary>
        public ICommand SelectedTimeIdCommand => new Command<object>(SelectedTimeId);

        /// <summary>
        /// Gets or sets Command for TapCommand.
        /// </summary>
        public ICommand TapCommand => new Command(SelectedSymptomTapped);

        /// <summary>
        /// Gets or sets Additional Symptom Notes Changed Command.
        /// </summary>
        public ICommand TextChangedCommand => new Command(AdditionalSymptomNotesChanged);

        /// <summary>
        /// InitializeAsync.
        /// </summary>
        /// <param name="navigationData">navigationData.</param>
        /// <returns>Task.</returns>
        public override Task InitializeAsync(object navigationData)
        {
            selectedSymptomsList = (List<string>)navigationData;
            this.selectedSymptomsList = Enumerable.Any(this.selectedSymptomsList) ? this.selectedSymptomsList : new List<string> { this.noneText };
            SelectedSymptomList = string.Join(", ", this.selectedSymptomsList);
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Method will set the symptomRecordedTime for selected Id.
        /// </summary>
        private void CalculateSymptomTime()
        {
            TimeSpan diff = new TimeSpan(0, 0, 0);

            if (SymptomTimeId.Equals(2))
            {
                diff = new TimeSpan(0, 30, 0);
            }
            else if (SymptomTimeId > 2)
            {
                diff = new TimeSpan(SymptomTimeId - 2, 0, 0);
            }

            SymptomRecordedTime = DateTime.Now.Subtract(diff);

            string localized = TranslateExtensionForViewModel.Localize(SymptomJournalResources.ApproxSymptomTime);
            if (SymptomTimeId == 10)
                localized = TranslateExtensionForViewModel.Localize(SymptomJournalResources.ApproxSymptomTimeUnknown);

            string dateTime = localized;

            if (SymptomRecordedTime.Kind == DateTimeKind.Utc || SymptomRecordedTime.Kind == DateTimeKind.Local)
            {
                ApproximateSymptomTime = string.Format(CultureInfo.InvariantCulture, dateTime, SymptomRecordedTime.ToLocalTime(), SymptomRecordedTime.ToLocalTime());
                HandleTimeCulture(SymptomRecordedTime.ToLocalTime());
            }
            else
            {
                ApproximateSymptomTime = string.Format(CultureInfo.InvariantCulture, dateTime, SymptomRecordedTime, SymptomRecordedTime);
                HandleTimeCulture(SymptomRecordedTime);
            }
        }

        /// <summary>
        /// Handling Time RTL culture flip.
        /// </summary>
        /// <param name="relatedSymptomTime">relatedSymptomTime.</param>
        private void HandleTimeCulture(DateTime relatedSymptomTime)
        {
            if (!CultureInfo.CurrentCulture.ToString().Contains("ar-"))
            {
                return;
            }

            StringBuilder stringBuilder = new StringBuilder();
            foreach (char arabicChar in ApproximateSymptomTime.Where(x => CheckIsArabic(x)))
            {
                stringBuilder.Append(arabicChar);
            }
            char leftToRightMark = '\u200E';
            string markText = leftToRightMark.ToString();
            string formattedTime = string.Format(CultureInfo.InvariantCulture, SymptomJournalResources.Time, relatedSymptomTime);
            ApproximateSymptomTime = stringBuilder + " " + markText + formattedTime;
        }

        /// <summary>
        /// Method will handle to store the symptom selected.
        /// </summary>
        /// <param name="keyValuePair">keypairValue.</param>
        private void SelectedSymptomTime(KeyValuePair<int, string> keyValuePair)
        {
            KeyValuePair<int, string> selectedOption = keyValuePair;
            SymptomTime = selectedOption.Value;
            SymptomTimeId = selectedOption.Key;
            ShowPopUp = false;
            CalculateSymptomTime();
        }

        /// <summary>
        /// Handles the selected time id command.
        /// </summary>
        /// <param name="selectedOption">Selected time option.</param>
        private void SelectedTimeId(object selectedOption)
        {
            SelectedSymptomTime((KeyValuePair<int, string>)selectedOption);
        }

        /// <summary>
        /// Save symptomjournal entry to table.
        /// </summary>
        private void SaveEntries()
        {
            string additionalNotes = AdditionalNote;
            Domain.PatientEngagement.SymptomJournalContext.Model.SymptomJournalEntry entry;
            if (sj.TotalEntries >= 100)
            {
                entry = sj.GetFirstEntry();
                if (entry != null)
                {
                    sj.DeleteEntry(entry);
                }
            }
            sj.InsertEntry(new Domain.PatientEngagement.SymptomJournalContext.Model.SymptomJournalEntry()
            {
                Id = GetEntryId(),
                SymptomsJson = selectedSymptomsList.Contains(this.noneText) && selectedSymptomsList.Count == 1 ? JsonConvert.SerializeObject(new List<string>()) : JsonConvert.SerializeObject(selectedSymptomsList),
                AdditionalNotes = additionalNotes,
                ApproximateSymptomTime = SymptomRecordedTime,
                SymptomTimeId = SymptomTimeId,
                Timestamp = DateTime.Now
            });
            sj.SymptomJournalDataChangeEvent.OnNext(true);
        }

        /// <summary>
        /// Override the GoBack method.
        /// </summary>
        public override void GoBack()
        {
            ClearEntries();
        }

        /// <summary>
        /// Handles Save symptom Command event.
        /// </summary>
        private void SaveSymptom()
        {
            if (!IsValidCharacterCount)
            {
                return;
            }

            SaveEntries();
            PellaRelAnalytics.PendoTrackEvent(SymptomJournalAnalytics.TrackerKeys.MySymptoms.SymptomsSaveEvent.SaveSymptomInfo, null);
            PellaRelAnalytics.TrackEvent(SymptomJournalAnalytics.TrackerKeys.MySymptoms.MyVitalsEventId, new PopUpData
            {
                { SymptomJournalAnalytics.TrackerKeys.MySymptoms.DescriptionName, SymptomJournalAnalytics.TrackerKeys.MySymptoms.SymptomAdded},
            });
            this.v_PopUpService.GeneratePopUp(PopUpNames.SymptomSavedConfirmation);
        }

        private int GetEntryId()
        {
            if (sj.TotalEntries > 0)
            {
                return sj.AllEntries().Select(xx => xx.Id).Max() + 1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Method which handles cancel button action.
        /// </summary>
        private void ClearEntries()
        {
            this.v_PopUpService.GeneratePopUp(PopUpNames.DiscardConfirmationPopUp, this);
        }

        /// <summary>
        /// Handle selected symptom tapped command.
        /// </summary>
        private void SelectedSymptomTapped()
        {
            if (ShowPopUp)
            {
                ShowPopUp = false;
            }
        }

        /// <summary>
        /// Limits the additional notes to 300 characters and validates them against the 250 character count.
        /// </summary>
        private void AdditionalSymptomNotesChanged()
        {
            AdditionalNote = AdditionalNote.Length > 300 ? AdditionalNote.Substring(0, 300) : AdditionalNote;
            if (AdditionalNote.Length > 250)
            {
                IsValidCharacterCount = false;
            }
            else
            {
                IsValidCharacterCount = true;
            }

            SymptomJournalEntryCharacterCountText = string.Format(CultureInfo.InvariantCulture, TranslateExtensionForViewModel.Localize(SymptomJournalResources.SymptomDeleteAlertMessage2), AdditionalNote.Length, 250);
        }
        private bool CanSave()
        {
            return IsValidCharacterCount;
        }
    }
}
