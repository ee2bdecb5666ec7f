using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal
{
    public class SymptomSummaryViewModel : ViewModelBase
    {
        #region Private Members

        private readonly ISymptomJournalDataService _symptomJournalDataService;

        private bool showTheNextButton;

        private bool showThePrevButton;

        private int PreviousEntryDate;

        private int NextEntryDate;

        private List<string> slectedSymptoms;

        private SymptomJournalEntry symptomJournalEntry;

        private string _selectedSymptomList;

        private string _selectedAdditionalNote;

        private string _selectedSymptomultimoAggiornamentoamp;

        private bool _isLayoutRefreshed = true;

        #endregion

        #region Constructor
        public SymptomSummaryViewModel(ISymptomJournalDataService symptomJournalDataService = null)
        {
            _symptomJournalDataService = symptomJournalDataService ?? ApplicationContainer.Resolve<ISymptomJournalDataService>();

            DeleteSymptomCommand = new Command(DeleteSymptomCommandExecute);

            PreviousSymptomCommand = new Command(PreviousSymptomCommandExecute, CanExecutePreviousSymptomCommand);

            NextSymptomCommand = new Command(NextSymptomCommandExecute, CanExecuteNextSymptomCommand);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Delete Symptom Command
        /// </summary>
        public ICommand DeleteSymptomCommand { get; private set; }

        /// <summary>
        /// Sets and gets the Next Symptom Command
        /// </summary>
        public ICommand NextSymptomCommand { get; private set; }

        /// <summary>
        /// Sets and gets the Previous Symptom Command
        /// </summary>
        public ICommand PreviousSymptomCommand { get; private set; }

        /// <summary>
        /// Sets and gets the selected Symptom list as string to be displayed on the screen
        /// </summary>
        public string SelectedSymptomList
        {
            get { return _selectedSymptomList; }
            set
            {
                SetProperty(ref _selectedSymptomList, value);
            }
        }

        /// <summary>
        /// Sets and gets the additional note as string to be displayed on the screen
        /// </summary>
        public string AdditionalNote
        {
            get { return _selectedAdditionalNote; }
            set { SetProperty(ref _selectedAdditionalNote, value); }
        }

        /// <summary>
        /// Sets and gets the symptom occurred date time as string to be displayed on the screen
        /// </summary>
        public string SymptomOccurredDateTime
        {
            get { return _selectedSymptomultimoAggiornamentoamp; }
            set { SetProperty(ref _selectedSymptomultimoAggiornamentoamp, value); }
        }

        /// <summary>
        /// Sets and gets the driver for the Layout update
        /// </summary>
        public bool IsLayoutRefreshed
        {
            get { return _isLayoutRefreshed; }
            set
            {
                SetProperty(ref _isLayoutRefreshed, value);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Method used to Initialize the values in the bind contexts for the particular view.
        /// </summary>
        /// <param name="navigationData">Navigaiton Data</param>
        public override Task InitializeAsync(object navigationData)
        {
            PopulateNavigationData(int.Parse(navigationData.ToString()));

            return base.InitializeAsync(navigationData);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Method which Populates the Data on the Symptom
        /// </summary>
        /// <param name="entryDate">date of the symptom</param>
        private void PopulateNavigationData(int entryDate)
        {
            IsLayoutRefreshed = false;
            symptomJournalEntry = _symptomJournalDataService.FetchEntry(entryDate);
            NextEntryDate = _symptomJournalDataService.GetNextEntry(entryDate);
            showTheNextButton = NextEntryDate != (int)Infrastructure.Common.Constants.ErrorCodes.FetchEntryFailed;
            PreviousEntryDate = _symptomJournalDataService.GetPreviousEntry(entryDate);
            showThePrevButton = PreviousEntryDate != (int)Infrastructure.Common.Constants.ErrorCodes.FetchEntryFailed;
            ((Command)NextSymptomCommand).ChangeCanExecute();
            ((Command)PreviousSymptomCommand).ChangeCanExecute();
            Convert.ToDateTime(symptomJournalEntry.ApproximateSymptomTime);
            string symptomJSON = symptomJournalEntry.SymptomsJson;
            SymptomOccurredDateTime = GetFormattedDateTime();
            AdditionalNote = symptomJournalEntry.AdditionalNotes;
            slectedSymptoms = symptomJSON != null ? JsonConvert.DeserializeObject(symptomJSON, typeof(List<string>)) as List<string> : null;
            if (slectedSymptoms == null || !(slectedSymptoms.Any()))
            {
                slectedSymptoms = new List<string> { TranslateExtensionForViewModel.Localize("StringNone") };
            }
            SelectedSymptomList = string.Join("\r\n", slectedSymptoms);
            IsLayoutRefreshed = true;
        }

        /// <summary>
        /// Method which Propomts a delete pop up on the Screen.
        /// </summary>
        private void DeleteSymptomCommandExecute()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.SymptomSummaryDeletePopup, symptomJournalEntry);
        }

        /// <summary>
        /// Method use to navigate the previous symptom.
        /// </summary>
        void PreviousSymptomCommandExecute()
        {
            int entryData = PreviousEntryDate;
            PopulateNavigationData(entryData);
        }

        /// <summary>
        /// Method use to navigate to the next symptom.
        /// </summary>
        private void NextSymptomCommandExecute()
        {
            int entryData = NextEntryDate;
            PopulateNavigationData(entryData);
        }

        /// <summary>
        /// Driver to enable the Previous button
        /// </summary>
        /// <returns>driver which decides whether the previous button is to be enabled</returns>
        private bool CanExecutePreviousSymptomCommand()
        {
            return showThePrevButton;
        }
        /// <summary>
        /// Driver to enable the next button
        /// </summary>
        /// <returns>driver which decides whether the next button is to be enabled</returns>
        private bool CanExecuteNextSymptomCommand()
        {
            return showTheNextButton;
        }
        /// <summary>
        /// Method to fetch the formatted date and time.
        /// </summary>
        /// <returns>Returns Date time</returns>
        private string GetFormattedDateTime()
        {
            string logFormat = symptomJournalEntry.SymptomTimeId == (int)SymptomTime.StartOfLogEntry ? TranslateExtensionForViewModel.Localize("SymptomSummaryCard") : TranslateExtensionForViewModel.Localize("SummaryEntryTimeWithToday");

            if (symptomJournalEntry.ApproximateSymptomTime.Kind == DateTimeKind.Utc || symptomJournalEntry.ApproximateSymptomTime.Kind == DateTimeKind.Local)
            {
                if (System.Globalization.CultureInfo.CurrentCulture.ToString().Contains(DomainAppConstants.CultureInfoForArabic))
                {
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, logFormat, symptomJournalEntry.ApproximateSymptomTime.ToLocalTime(), TranslateExtensionForViewModel.ToUpper(ConvertDateToFormatString
                                     (symptomJournalEntry.ApproximateSymptomTime.ToLocalTime())));
                }
                else 
                {
                    return string.Format(ApplyCultureInfo(), logFormat, symptomJournalEntry.ApproximateSymptomTime.ToLocalTime(), TranslateExtensionForViewModel.ToUpper(ConvertDateToFormatString
                                     (symptomJournalEntry.ApproximateSymptomTime.ToLocalTime())));
                }
            }
            else
            {
                if (System.Globalization.CultureInfo.CurrentCulture.ToString().Contains(DomainAppConstants.CultureInfoForArabic))
                {
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture, logFormat, symptomJournalEntry.ApproximateSymptomTime, ConvertDateToFormatString(symptomJournalEntry.ApproximateSymptomTime));
                }
                else 
                {
                    return string.Format(ApplyCultureInfo(), logFormat, symptomJournalEntry.ApproximateSymptomTime, ConvertDateToFormatString(symptomJournalEntry.ApproximateSymptomTime));
                }
            }

        }

        /// <summary>
        /// Converts date to the Format String
        /// </summary>
        /// <param name="date">Symptom Date</param>
        /// <returns>Returns the formatted date</returns>
        private string ConvertDateToFormatString(DateTime date)
        {
        #pragma warning disable CA1305 // Specify IFormatProvider
            return TranslateExtensionForViewModel.ToUpper(date.ToString((TranslateExtensionForViewModel.Localize(DomainAppConstants.DateFormatString)), ApplyCultureInfo()));
        #pragma warning restore CA1305 // Specify IFormatProvider
        }


		/// <summary>
		/// Delete Symptom command
		/// </summary>
		/// <param name="navigationData">Navigation data to be deleted</param>
		private void DeleteSymptomCommandExecute(int navigationData)
        {
            v_PopUpService.GeneratePopUp(PopUpNames.SelectSymptomDeleteWarning, symptomJournalEntry);
        }

        #endregion
    }

}
