using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    public class DataSummaryViewModel : ViewModelBase
    {
        #region Fields

        private bool _isActiveMovementEnable;
        private bool _isActiveMomentLoading;
        private bool _isActiveMomentHasNoData;
        private string _activeMovementNoDataText;
        private bool _isDaytimeHeartRateEnable;
        private bool _isDayTimeHeartRateLoading;
        private bool _isDayTimeHeartRateHasNoData;
        private string _dayTimeHeartRateNoDataText;
        private bool _isTransmissionsLogEnable;
        private bool _isTransmissionLoading;
        private bool _isTransmissionHasNoData;
        private string _transmissionNoDataText;
        private string _recentActiveMovementDate;
        private string _recentActiveMovementHour;
        private string _hourUnit;
        private string _recentActiveMovementMinutes;
        private int _recentHeartRate;
        private string _recentHeartRateDate;
        private string _recentTransmission;
        private string _recentTransmissionMonth;
        private double _activeMovementTitleOpacity;
        private double _dayTimeHeartTitleOpacity;
        private double _transmissionTitleOpacity;
        private bool _isOfflineStatus;
        private readonly IPatientHealthDataProvider _patientHealthDataProvider;
        private bool _navigationData;

        #endregion

        #region View Model Properties

        /// <summary>
        /// Checks if there is no Active Momentum movement
        /// </summary>
        public bool IsActiveMomentHasNoData
        {
            get => _isActiveMomentHasNoData;
            set => SetProperty(ref _isActiveMomentHasNoData, value);
        }

        /// <summary>
        /// Checks if there is no Day time HR data
        /// </summary>
        public bool IsDayTimeHeartRateHasNoData
        {
            get => _isDayTimeHeartRateHasNoData;
            set => SetProperty(ref _isDayTimeHeartRateHasNoData, value);
        }

        /// <summary>
        /// Checks if there is no Data transmission
        /// </summary>
        public bool IsTransmissionHasNoData
        {
            get => _isTransmissionHasNoData;
            set => SetProperty(ref _isTransmissionHasNoData, value);
        }

        /// <summary>
        /// Checks if the Active Moment is loading
        /// </summary>
        public bool IsActiveMomentLoading
        {
            get => _isActiveMomentLoading;
            set => SetProperty(ref _isActiveMomentLoading, value);
        }

        /// <summary>
        /// Checks if the Day time HR is loading
        /// </summary>
        public bool IsDayTimeHeartRateLoading
        {
            get => _isDayTimeHeartRateLoading;
            set => SetProperty(ref _isDayTimeHeartRateLoading, value);
        }

        /// <summary>
        /// Checks if the Transmission is loading
        /// </summary>
        public bool IsTransmissionLoading
        {
            get => _isTransmissionLoading;
            set => SetProperty(ref _isTransmissionLoading, value);
        }

        /// <summary>
        /// Flag to determine if Active Movement Consent has been provided
        /// </summary>
        public bool IsActiveMovementEnable
        {
            get => _isActiveMovementEnable;
            set => SetProperty(ref _isActiveMovementEnable, value);
        }

        /// <summary>  
        /// Checks if Daytime Heartrate feature is enabled for the user  
        /// </summary>  
        public bool IsDaytimeHeartRateEnable
        {
            get => _isDaytimeHeartRateEnable;
            set => SetProperty(ref _isDaytimeHeartRateEnable, value);
        }

        /// <summary>
        /// Flag to determine if Transmissions Log Consent has been provided
        /// </summary>
        public bool IsTransmissionsLogEnable
        {
            get => _isTransmissionsLogEnable;
            set => SetProperty(ref _isTransmissionsLogEnable, value);
        }

        /// <summary>
        /// Active Movement Minimum(last) Movement Date
        /// </summary>
        public string RecentActiveMovementDate
        {
            get => _recentActiveMovementDate;
            set => SetProperty(ref _recentActiveMovementDate, value);
        }

        /// <summary>
        /// Active Movement - Hour 
        /// </summary>
        public string RecentActiveMovementHour
        {
            get => _recentActiveMovementHour;
            set => SetProperty(ref _recentActiveMovementHour, value);
        }

        /// <summary>
        /// Active Movement - Hour unit
        /// </summary>
        public string HourUnit
        {
            get => _hourUnit;
            set => SetProperty(ref _hourUnit, value);
        }

        /// <summary>
        /// Active Movement - Minutes
        /// </summary>
        public string RecentActiveMovementMinutes
        {
            get => _recentActiveMovementMinutes;
            set => SetProperty(ref _recentActiveMovementMinutes, value);
        }

        /// <summary>
        /// Recent Heart Rate
        /// </summary>
        public int RecentHeartRate
        {
            get => _recentHeartRate;
            set => SetProperty(ref _recentHeartRate, value);
        }

        /// <summary>
        /// Recent Date and Time of Heart Rate
        /// </summary>
        public string RecentHeartRateDate
        {
            get => _recentHeartRateDate;
            set => SetProperty(ref _recentHeartRateDate, value);
        }

        /// <summary>
        /// Data Transmission - Day
        /// </summary>
        public string RecentTransmissionDate
        {
            get => _recentTransmission;
            set => SetProperty(ref _recentTransmission, value);
        }

        /// <summary>
        /// Data Transmission - Month
        /// </summary>
        public string RecentTransmissionMonth
        {
            get => _recentTransmissionMonth;
            set => SetProperty(ref _recentTransmissionMonth, value);
        }

        /// <summary>
        /// Active Momentum No Data Available text
        /// </summary>
        public string ActiveMovementNoDataText
        {
            get => _activeMovementNoDataText;
            set => SetProperty(ref _activeMovementNoDataText, value);
        }

        /// <summary>
        /// Day time Heart Rate No Data Available text
        /// </summary>
        public string DayTimeHeartRateNoDataText
        {
            get => _dayTimeHeartRateNoDataText;
            set => SetProperty(ref _dayTimeHeartRateNoDataText, value);
        }

        /// <summary>
        /// Transmission No Data Available text
        /// </summary>
        public string TransmissionNoDataText
        {
            get => _transmissionNoDataText;
            set => SetProperty(ref _transmissionNoDataText, value);
        }

        /// <summary>  
        /// Opacity animation value for Active Movement title.  
        /// </summary>  
        public double ActiveMovementTitleOpacity
        {
            get => _activeMovementTitleOpacity;
            set => SetProperty(ref _activeMovementTitleOpacity, value);
        }

        /// <summary>  
        /// Opacity animation value for Day Time HeartRate title.  
        /// </summary>  
        public double DayTimeHeartTitleOpacity
        {
            get => _dayTimeHeartTitleOpacity;
            set => SetProperty(ref _dayTimeHeartTitleOpacity, value);
        }

        /// <summary>  
        /// Opacity animation value for Transmission title.  
        /// </summary>  
        public double TransmissionTitleOpacity
        {
            get => _transmissionTitleOpacity;
            set => SetProperty(ref _transmissionTitleOpacity, value);
        }

        /// <summary>
        /// ODC Status Banner to check if it is offline status
        /// </summary>
        public bool IsOffline
        {
            get => _isOfflineStatus;
            set => SetProperty(ref _isOfflineStatus, value);
        }

        #endregion

        #region Commands
        /// <summary>
        /// Gets the Learn More Click Command
        /// </summary>
        public ICommand LearnMoreCommand
        {
            get
            {
                return new Command(() =>
                {
                    Console.WriteLine(@"Clicked on Learn More");
                });
            }
        }

        /// <summary>
        /// Gets the Active Movement Click Command
        /// </summary>
        public ICommand ActiveMovementCommand
        {
            get
            {
                return new Command(OnActiveMovementClickCommand);
            }
        }

        /// <summary>
        /// Gets the Heart Rate Click Command
        /// </summary>
        public ICommand HeartRateCommand
        {
            get
            {
                return new Command(OnHeartRateClickCommand);
            }
        }

        /// <summary>
        /// Gets the Transmission Logs Click Command
        /// </summary>
        public ICommand TransmissionLogsCommand
        {
            get
            {
                return new Command(OnTransmissionLogsClickCommand);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSummaryViewModel" /> class.
        /// </summary>
        /// <param name="patientHealthDataProvider">The data provider to be used.</param>
        public DataSummaryViewModel(IPatientHealthDataProvider patientHealthDataProvider = null)
        {
            this.PageLoadStartTimer();
            if (null == patientHealthDataProvider)
            {
                FlexConfigurationParameters flexRequestModel = v_FeatureConfigurationService.GetFeatureConfigurationParameters();
                PdsConfiguration pdsConfigurationData = v_FeatureConfigurationService.GetPDSConfiguration(flexRequestModel);
                _patientHealthDataProvider = new PatientHealthDataProvider((CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId), pdsConfigurationData);
            }
            else
            {
                _patientHealthDataProvider = patientHealthDataProvider;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialize Async required for the ViewModel
        /// </summary>
        /// <param name="navigationData">time duration parameter for trends is received here.</param>
        /// <returns>Task of Boolean</returns>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData != null)
            {
                _navigationData = (bool)navigationData;
            }
            return Task.FromResult(false);
        }

        /// <summary>
        /// Fires when page is appearing
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            if (_navigationData)
            {
                List<PlatformCheckStatus> item = new List<PlatformCheckStatus>();
                item.Add(PlatformCheckStatus.Security);
                PerformPlatformStatusCheckAsync(null, item).ConfigureAwait(true);
                _navigationData = false;
            }
        }

        /// <summary>
        /// Fires when page is navigated
        /// </summary>
        internal override async void OnPageNavigated()
        {
            IOnboardingStatusProvider onBoardingProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
            OnboardingStatus status = OnboardingStatus.NotStarted;
            if (onBoardingProvider != null)
            {
                status = onBoardingProvider.GetOnboardingStatus(OnboardingWorkflow.Pds_DataSummary);
            }

            if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted && status == OnboardingStatus.NotStarted)
            {
                v_CrossPlatformService.InvokeOnMainThread(NavigateToPSdOnBoarding);
            }

            if (status == OnboardingStatus.Completed)
            {
                await LoadPatientDataAsync();
            }

            base.OnPageNavigated();
            this.PageLoadStopTimerAndCalculate();
        }

        /// <summary>
        /// Loads the patient data of all enabled tiles one after another.
        /// </summary>
        internal async Task LoadPatientDataAsync()
        {
            IsActiveMomentLoading = true;
            IsDayTimeHeartRateLoading = true;
            IsTransmissionLoading = true;

            // Setting the Tile opacity value to IsPDS active.  
            ActiveMovementTitleOpacity = 0.88;
            DayTimeHeartTitleOpacity = 0.88;
            TransmissionTitleOpacity = 0.88;
            CheckIfIsOfflineShowOfflineBanner();

            foreach (var item in v_PellaRelUser.UserAccountState.UserFeatures)
            {
                switch (item.Key)
                {
                    case PdsFeatureId.ActiveMovement:
                        IsActiveMovementEnable = item.Value;
                        break;
                    case PdsFeatureId.DaytimeHeartRate:
                        IsDaytimeHeartRateEnable = item.Value;
                        break;
                    case PdsFeatureId.TransmissionsLog:
                        IsTransmissionsLogEnable = item.Value;
                        break;
                    default:
                        break;
                }
            }

            //// Check If Is Active Movement World Feature is Enable From PDS
            if (IsActiveMovementEnable)
            {
                await LoadActivityData();
                IsActiveMomentLoading = false;
            }

            if (!v_PellaRelUser.UserAccountState.IsPatientDataUnenrolled && IsDaytimeHeartRateEnable)
            {
                await LoadAverageHearteartData();
                IsDayTimeHeartRateLoading = false;
            }

            if (!v_PellaRelUser.UserAccountState.IsPatientDataUnenrolled && IsTransmissionsLogEnable)
            {
                await LoadTransmissionLogData();
                IsTransmissionLoading = false;
            }
        }

        /// <summary>
        /// Check if there is internet connection. If not, Offline Banner Message will show.
        /// </summary>
        /// <returns>The boolean value of true if there is Internet Connection available during loading PDS page</returns>
        internal bool CheckIfIsOfflineShowOfflineBanner()
        {
            var platformService = ViewModelLocator.Resolve<IPlatformService>();
            if (platformService.HasNetworkAccess())
            {
                IsOffline = false;
            }
            else
            {
                IsOffline = true;
            }

            return !IsOffline;
        }

        /// <summary>
        /// Loads the activity data.
        /// </summary>
        /// <param name="timePeriodCount">Not used; the activity data is always loaded for the last week.</param>
        internal Task LoadActivityData(int timePeriodCount)
        {
            return LoadActivityData();
        }

        /// <summary>
        /// This method is called to load the Active Movement data
        /// </summary>
        internal async Task LoadActivityData()
        {
            if (CheckIfIsOfflineShowOfflineBanner())
            {
                // Set Value to flags
                IsActiveMomentHasNoData = false;
                var dataContinuousWorldResult = await _patientHealthDataProvider.GetActiveMomentForTimeperiod(DateTime.UtcNow.Date.AddDays(-7), DateTime.UtcNow.Date.AddDays(-1));

                // Retrieving No Content result and not proceeding further.
                if (dataContinuousWorldResult.Status == ApiCallStatus.Success &&
                    dataContinuousWorldResult.HttpStatusCode == HttpStatusCode.NoContent)
                {
                    await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.ActiveMovement);
                    return;
                }

                if (dataContinuousWorldResult.Status == ApiCallStatus.Success || dataContinuousWorldResult.ResultData != null)
                {
                    var response = dataContinuousWorldResult.ResultData;
                    if (response != null && response?.ActivityData?.Count > 0)
                    {
                        // Sorting the data in descending order to show the latest movement by date. 
                        var data = response.ActivityData.OrderByDescending(x => x.Key).FirstOrDefault();
                        if (data != null && data.Value != null)
                        {
                            RecentActiveMovementHour = GetTotalHours(data.Value.Value);
                            HourUnit = UIUtility.GetHourUnitStringFromResx(int.Parse(RecentActiveMovementHour));
                            RecentActiveMovementMinutes = GetTotalMinutes(data.Value.Value);
                        }
                        else
                        {
                            SetNoAvailableDataText(PdsFeatureId.ActiveMovement, string.Empty, false);
                        }

                        RecentActiveMovementDate = data?.Key.ToString(
                                                            TranslateExtensionForViewModel.Localize(Constants.DateFormatShortMonth),
                                                            ApplyCultureInfo());
                    }
                    else
                    {
                        SetNoAvailableDataText(PdsFeatureId.ActiveMovement, nameof(PrisatixText.PdsTileNoDataText), true);
                    }
                }
                else
                {
                    SetNoAvailableDataText(PdsFeatureId.ActiveMovement, nameof(PrisatixText.PdsTileNoDataText), true);
                }
            }
        }

        /// <summary>
        /// This method is to load the daytime average heart rate
        /// </summary>
        private async Task LoadAverageHearteartData()
        {
            if (CheckIfIsOfflineShowOfflineBanner())
            {
                // Set Value to flags
                IsDayTimeHeartRateHasNoData = false;
                var dataContinuousWorldResult = await _patientHealthDataProvider.GetHeartRateInfoForTimePeriod(DateTime.UtcNow.Date.AddDays(-7), DateTime.UtcNow.Date.AddDays(-1));

                // Retrieving No Content result and not proceeding further.
                if (dataContinuousWorldResult.Status == ApiCallStatus.Success &&
                    dataContinuousWorldResult.HttpStatusCode == HttpStatusCode.NoContent)
                {
                    await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.DaytimeHeartRate);
                    return;
                }

                if (dataContinuousWorldResult.Status == ApiCallStatus.Success || dataContinuousWorldResult.ResultData != null)
                {
                    var response = dataContinuousWorldResult.ResultData;
                    if (response != null && response?.HeartRateData?.Count > 0)
                    {
                        // Sorting the data in descending order to show the latest heart rate by date. 
                        var data = response.HeartRateData.OrderByDescending(x => x.Key).FirstOrDefault();

                        if (data != null && data.Value != null && data.Value.AverageDayHeartRate.HasValue)
                        {
                            RecentHeartRate = data.Value.AverageDayHeartRate.Value;
                        }
                        else
                        {
                            SetNoAvailableDataText(PdsFeatureId.DaytimeHeartRate, string.Empty, false);
                        }

                        RecentHeartRateDate = data?.Key.ToString(
                                                                TranslateExtensionForViewModel.Localize(Constants.DateFormatShortMonth),
                                                                ApplyCultureInfo());
                    }
                    else
                    {
                        SetNoAvailableDataText(PdsFeatureId.DaytimeHeartRate, nameof(PrisatixText.PdsTileNoDataText), true);
                    }
                }
                else
                {
                    SetNoAvailableDataText(PdsFeatureId.DaytimeHeartRate, nameof(PrisatixText.PdsTileNoDataText), true);
                }
            }
        }

        /// <summary>
        /// This method is to load the most recent transmission date
        /// </summary>
        private async Task LoadTransmissionLogData()
        {
            if (CheckIfIsOfflineShowOfflineBanner())
            {
                IsTransmissionHasNoData = false;
                var dates = DateTime.UtcNow.Date.AddDays(-(7 - 1));
                var end = DateTime.UtcNow.Date;
                var dataContinuousWorldResult = await _patientHealthDataProvider.GetTransmissionLogDatesForTimeperiod(dates, end);

                // Retrieving No Content result and not proceeding further.
                if (dataContinuousWorldResult.Status == ApiCallStatus.Success &&
                    dataContinuousWorldResult.HttpStatusCode == HttpStatusCode.NoContent)
                {
                    await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.TransmissionsLog);
                    return;
                }

                if (dataContinuousWorldResult.Status == ApiCallStatus.Success || dataContinuousWorldResult.ResultData != null)
                {
                    TransmissionsLogResponse response = dataContinuousWorldResult.ResultData;
                    if (response != null && response?.TransmissionDates?.Count > 0)
                    {
                        var recentTransmission = response.TransmissionDates.OrderByDescending(x => x).FirstOrDefault();
                        RecentTransmissionDate = recentTransmission.ToString(TranslateExtensionForViewModel.Localize(Constants.DateFormatShortDay), ApplyCultureInfo());
                        RecentTransmissionMonth = recentTransmission.ToString(TranslateExtensionForViewModel.Localize(Constants.DateFormatShortMonth), ApplyCultureInfo());
                    }
                    else
                    {
                        SetNoAvailableDataText(PdsFeatureId.TransmissionsLog, nameof(PrisatixText.PdsTileNoDataText), true);
                    }
                }
                else
                {
                    SetNoAvailableDataText(PdsFeatureId.TransmissionsLog, nameof(PrisatixText.PdsTileNoDataText), true);
                }
            }
        }

        /// <summary>
        /// This method is to get the count of Total minutes
        /// </summary>
        /// <param name="timeSpan">Active movement duration</param>
        private string GetTotalMinutes(TimeSpan timeSpan)
        {
            int textData = timeSpan.Minutes;
            return textData.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This method is to get the count of Total hours
        /// </summary>
        /// <param name="timeSpan">Active movement duration</param>
        private string GetTotalHours(TimeSpan timeSpan)
        {
            int textData = 0;
            textData = (timeSpan.Days * 24) + timeSpan.Hours;
            return textData.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Method to set No Data Available
        /// </summary>
        /// <param name="tile">Type of PDS tile.</param>
        /// <param name="noDataValueKey">String Resource Key for No Data Available</param>
        /// <param name="showDashboardAsNoData">Flag to define dashboard as No Data</param>
        private void SetNoAvailableDataText(PdsFeatureId tile, string noDataValueKey, bool showDashboardAsNoData)
        {
            switch (tile)
            {
                case PdsFeatureId.ActiveMovement:
                    IsActiveMomentHasNoData = true;
                    ActiveMovementNoDataText = TranslateExtensionForViewModel.Localize(noDataValueKey);
                    if (showDashboardAsNoData)
                    {
                        ActiveMovementTitleOpacity = 0.35;
                    }

                    break;
                case PdsFeatureId.DaytimeHeartRate:
                    IsDayTimeHeartRateHasNoData = true;
                    DayTimeHeartRateNoDataText = TranslateExtensionForViewModel.Localize(noDataValueKey);
                    if (showDashboardAsNoData)
                    {
                        DayTimeHeartTitleOpacity = 0.35;
                    }

                    break;
                case PdsFeatureId.TransmissionsLog:
                    IsTransmissionHasNoData = true;
                    TransmissionNoDataText = TranslateExtensionForViewModel.Localize(noDataValueKey);
                    if (showDashboardAsNoData)
                    {
                        TransmissionTitleOpacity = 0.35;
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fires when page is navigated
        /// </summary>
        /// <param name="appNotification">appNotification value</param>
        /// <param name="action">action task</param>
        /// <param name="excludedPlatformCheckList">Platform Check Status List</param>
        /// <param name="isResume">isResume value</param>
        protected override void HandleFailedPlatformStatusList(AppNotification appNotification, Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume = false)
        {
            if (isResume)
            {
                // Skip the OnResume setting for Platform Check as this already check for PDS workflow.
                excludedPlatformCheckList.Add(PlatformCheckStatus.Security);
            }

            base.HandleFailedPlatformStatusList(appNotification, action, excludedPlatformCheckList, isResume);
        }

        /// <summary>
        /// This method is called to handle platform events
        /// </summary>
        /// <param name="events">Platform events</param>
        public override async void HandlePlatformEvent(PlatformEvents events)
        {
            base.HandlePlatformEvent(events);
            if (events == PlatformEvents.OnPellaRelDataSharingUnenroll || events == PlatformEvents.OnConsentsUpdatedInConsentManagement)
            {
                await LoadPatientDataAsync().ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Method to navigate to Active Movement Detail page on click of Active Movement tile
        /// </summary>
        private async void OnActiveMovementClickCommand()
        {
            await v_NavigationService.NavigateToAsync<ActiveMovementPdsViewModel>().ConfigureAwait(true);
        }

        /// <summary>
        /// Method to navigate to Heart Rate Detail page on click of Heart Rate tile
        /// </summary>
        private async void OnHeartRateClickCommand()
        {
            await v_NavigationService.NavigateToAsync<HeartRatePdsViewModel>().ConfigureAwait(true);
        }

        /// <summary>
        /// Method to navigate to Transmissions Log page on click of Transmission tile
        /// </summary>
        private async void OnTransmissionLogsClickCommand()
        {
            await v_NavigationService.NavigateToAsync<TransmissionsLogViewModel>().ConfigureAwait(true);
        }

        /// <summary>
        /// This method is used to navigate to PDS OnBoarding page
        /// </summary>
        private void NavigateToPSdOnBoarding()
        {
            v_NavigationService.NavigateToAsync<DataSummaryOnBoardingViewModel>();
        }
        #endregion
    }
}
