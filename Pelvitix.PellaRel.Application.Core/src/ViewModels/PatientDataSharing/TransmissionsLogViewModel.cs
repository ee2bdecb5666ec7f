/*
 * Backs a calendar page showing the days in a month on which patient health data was transmitted.
 * When the page appears, it checks the transmission-log onboarding status: it may open the
 * onboarding screen, and once onboarding is completed it sets the earliest selectable date and
 * loads the current month. Month changes from the UI go through the month overload, which turns
 * the month into a start/end day range for the provider call. A successful result replaces
 * TransmissionDates, a NoContent success opens the unenrollment screen, and any other status goes
 * to the generic error handler.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Domain.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Serilog;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using System.Diagnostics;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    public class TransmissionsLogViewModel : ViewModelBase
    {
        private ObservableCollection<DateTime> _transmissionDates;
        private readonly IPatientHealthDataProvider _patientHealthDataProvider;
        /// <summary>
        /// Only set when the constructor builds its own provider; with an injected provider it
        /// stays null, and OnPageAppeared then uses a default PdsConfiguration for MinDate.
        /// </summary>
        private readonly PdsConfiguration _pdsConfiguration;

        /// <summary>
        /// The optional parameter lets a provider be passed in; without one, a
        /// PatientHealthDataProvider is built from the provider identity for DeviceCommunicationId
        /// and the PDS configuration, which is stored in _pdsConfiguration as a side effect of that
        /// argument.
        /// </summary>
        public TransmissionsLogViewModel(IPatientHealthDataProvider? patientHealthDataProvider = null)
        {
            // Initialize services
            _patientHealthDataProvider = patientHealthDataProvider??
                                         new PatientHealthDataProvider((CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId),
                                     _pdsConfiguration = v_FeatureConfigurationService.GetPDSConfiguration(v_FeatureConfigurationService.GetFeatureConfigurationParameters()));
            // Local today with the time removed, so the calendar starts on today's day.
            CurrentDate = DateTime.Now.Date;
        }

        /// <summary>
        /// Gets or sets the collection of transmission dates.
        /// </summary>
        public ObservableCollection<DateTime> TransmissionDates
        {
            get
            {
                return _transmissionDates;
            }
            set
            {
                // SetProperty raises the change notification, so assigning a new collection
                // rebinds the calendar; Clear on the old collection alone would update the same
                // instance.
                SetProperty(ref _transmissionDates, value, nameof(TransmissionDates));
            }
        }

        /// <summary>
        /// Gets or sets the minimum date for the date picker. in UI
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                return _minDate;
            }
            set
            {
                SetProperty(ref _minDate, value, nameof(MinDate));
            }
        }

        /// <summary>
        /// Gets or sets the current date.
        /// </summary>
        public DateTime CurrentDate
        {
            get
            {
                return _currentDate;
            }
            set
            {
                SetProperty(ref _currentDate, value, nameof(CurrentDate));
            }
        }

        /// <summary>
        /// Gets the command to handle the info button click event.
        /// </summary>
        public ICommand InfoButtonCommand => new Command(async () => await InfoButtonCommandExecute());

        /// <summary>
        /// Gets the command to handle the selection of a date in UI.
        /// </summary>
        public ICommand MonthChangedCommand => new Command<DateTime>(async (currentMonth) => await AsyncMonthChanged(currentMonth));

        /// <summary>
        /// Called when page has appeared
        /// </summary>
        public override async void OnPageAppeared()
        {
            base.OnPageAppeared();
            
            // If the onboarding provider cannot be resolved, the status stays NotStarted, so
            // onboarding may be shown but no dates are loaded.
            var onboardingProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
            var onBoardingStatus = OnboardingStatus.NotStarted;
            if (onboardingProvider != null)
            {
                onBoardingStatus = onboardingProvider.GetOnboardingStatus(OnboardingWorkflow.Pds_TransmissionLog);
            }
            
            // Check onboarding status before displaying onboarding screen
            if (v_OnBoardingDisplayStatus == 0 && onBoardingStatus == OnboardingStatus.NotStarted && !(v_NavigationService.CurrentPageViewModel is TransmissionsLogOnBoardingViewModel))
            {
                v_CrossPlatformService.InvokeOnMainThread(DelayToLoadOnBoarding);
            }

            // Dates load only when onboarding is Completed; NotStarted and any other status leave
            // the calendar empty.
            if (onBoardingStatus == OnboardingStatus.Completed)
            {
                // OldestFetchedDate is converted with Convert.ToDateTime, so the configured value
                // must parse as a date.
                MinDate = _pdsConfiguration == null ? new PdsConfiguration().OldestFetchedDate : Convert.ToDateTime(_pdsConfiguration.OldestFetchedDate);
                // Passing today's UTC date selects the current month, so the range ends today
                // rather than at month end.
                await GetTransmissionLogDatesForTimeperiod(DateTime.UtcNow.Date);
            }
        }

        /// <summary>
        /// Executes the info button command to display the info and unenrollment screen.
        /// </summary>
        private async Task InfoButtonCommandExecute()
        {
            await v_NavigationService.NavigateToAsync<HealthDataInfoViewModel>(PdsFeatureId.TransmissionsLog, true, true);
        }

        /// <summary>
        /// Executes on month changed command
        /// </summary>
        /// <param name="currentMonth">current month</param>
        private async Task AsyncMonthChanged(DateTime currentMonth)
        {
            // The null-conditional handles the case where no dates have been loaded yet.
            TransmissionDates?.Clear();

            await GetTransmissionLogDatesForTimeperiod(currentMonth);
        }

        /// <summary>
        /// Get Transmission Log Dates for time period
        /// </summary>
        /// <param name="currentMonth">currentMonth</param>
        internal async Task GetTransmissionLogDatesForTimeperiod(DateTime currentMonth)
        {
            // First day of the currentMonth
            var startDateTimeUtc = new DateTime(currentMonth.Year, currentMonth.Month, 1);

            // Last day of the currentMonth
            int daysInRange = DateTime.DaysInMonth(currentMonth.Year, currentMonth.Month);
            DateTime endDateTimeUtc;
            // The month check uses local time, but the end date uses UTC. In any other month the
            // range runs to the last day, for example 29 for a leap-year February from
            // DaysInMonth.
            if (DateTime.Now.Month == currentMonth.Month && DateTime.Now.Year == currentMonth.Year)
            {
                endDateTimeUtc = DateTime.UtcNow.Date;
            }
            else
            {
                endDateTimeUtc = new DateTime(currentMonth.Year, currentMonth.Month, daysInRange);
            }

            await GetTransmissionLogDatesForTimeperiod(startDateTimeUtc, endDateTimeUtc);
        }

        /// <summary>
        ///  Get Transmission Log Dates for a custom date period
        /// </summary>
        /// <param name="startDateTimeUtc">startDateTimeUtc</param>
        /// <param name="endDateTimeUtc">endDateTimeUtc</param>
        internal async Task GetTransmissionLogDatesForTimeperiod(DateTime startDateTimeUtc, DateTime endDateTimeUtc)
        {
            // Only the date parts of both bounds are sent, so times on the inputs have no effect.
            var resultTransmissionLogs = await _patientHealthDataProvider.GetTransmissionLogDatesForTimeperiod(startDateTimeUtc.Date, endDateTimeUtc.Date);
            if (resultTransmissionLogs.Status == ApiCallStatus.Success)
            {
                // A successful call with NoContent is treated as unenrollment: the unenrollment
                // screen is shown and cleanup runs instead of a date update.
                if (resultTransmissionLogs.HttpStatusCode == HttpStatusCode.NoContent)
                {
                    await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.TransmissionsLog);
                }
                else
                {
                    UpdateTransmissionLogDates(resultTransmissionLogs);
                    _logger.Debug("Transmissionlogs Get Response Success");
                }
            }
            else
            {
                v_ApplicationService.HandleGenericError(resultTransmissionLogs);
            }

            // Reached after success, unenrollment or error alike, unless an exception is thrown
            // earlier.
            IsBusy = false;
        }

        /// <summary>
        /// Updates the transmission dates
        /// </summary>
        /// <param name="resultTransmissionLogs">resultTransmissionLogs</param>

        private void UpdateTransmissionLogDates(Domain.ClinicProvider.ApiResult.ApiResult<Domain.ClinicProvider.CareLink.PatientGateway.Response.TransmissionsLogResponse> resultTransmissionLogs)
        {
            TransmissionDates?.Clear();
            var transmissionDates = new List<DateTime>();
            // A null ResultData or null date list produces an empty collection rather than an
            // error.
            if (resultTransmissionLogs.ResultData != null && resultTransmissionLogs.ResultData.TransmissionDates != null)
            {
                foreach (var transmission in resultTransmissionLogs.ResultData.TransmissionDates)
                {
                    // Takes the Date member of each entry, so the bound collection holds one value
                    // per transmission in response order, including duplicates.
                    transmissionDates.Add(transmission.Date);
                }
            }

            TransmissionDates = new ObservableCollection<DateTime>(transmissionDates);
        }

        /// <summary>
        /// Navigates to the onboarding screen
        /// </summary>
        private void DelayToLoadOnBoarding()
        {
            // The navigation task is not awaited; this method is queued on the main thread from
            // OnPageAppeared.
            v_NavigationService.NavigateToAsync<TransmissionsLogOnBoardingViewModel>();
        }

        #region private members

        /// <summary>
        /// Expression-bodied, so each access builds a logger tagged with this class name.
        /// </summary>
        private static Serilog.ILogger _logger => Log.Logger.ForContext(nameof(TransmissionsLogViewModel), string.Empty, destructureObjects: false);
        private DateTime _minDate;
        private DateTime _currentDate;
        #endregion
    }
}
