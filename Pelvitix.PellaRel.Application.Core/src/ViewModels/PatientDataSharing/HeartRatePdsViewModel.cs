/*
 * Backs a heart-rate screen that shows week and month charts with day and night averages, fetched
 * through IPatientHealthDataProvider for the date ranges held in the week and month date fields.
 * On first appearance the week view is made active. Once onboarding is Completed and no week data
 * is loaded, the two most recent weeks are fetched under a waiting pop-up; the month tab does the
 * same for months on its first selection. Every fetched or placeholder period is inserted at index
 * 0, so each list runs oldest to newest and the last index is the latest period. Outside the
 * onboarding flow, selecting index 0 pages back one more period. After each fetch the dates step
 * to the next earlier range, and the lastFetched fields let a range skipped while the other view
 * is active be fetched again.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Text.Json.Nodes;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService.Model;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui.Controls;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    /// <summary>
    /// Uses the v_ services inherited from ViewModelBase for pop-ups, navigation, main-thread
    /// dispatch and generic error handling; the onboarding flag passed to the constructor turns off
    /// paging to earlier periods.
    /// </summary>
    public class HeartRatePdsViewModel : ViewModelBase
    {
        // We would instantiate a new logger for this view model
        private static ILogger logger => Log.Logger.ForContext<HeartRatePdsViewModel>();

        #region Variables

        // Service Layer
        private readonly IPatientHealthDataProvider? patientHealthDataProvider;
        /// <summary>
        /// Turns a response, or an empty date range, into graph data for the active view.
        /// </summary>
        private readonly HeartRateUiService heartRateUiService;

        // Configuration
        private readonly PdsConfiguration? pdsConfiguration;

        /// <summary>
        /// Current PDS Section
        /// </summary>
        private ActivePdsSection isHeartRateActiveSection;

        /// <summary>
        /// Replaced with new collections, not changed in place, each time an item is displayed.
        /// </summary>
        private ObservableCollection<HeartRateAverageViewModel> dayAverages;
        private ObservableCollection<HeartRateAverageViewModel> nightAverages;
        private string dayTimeAverageValue;
        private string nightTimeAverageValue;
        private string dayTimeAverageDateRangeString;
        private string nightTimeAverageDateRangeString;
        private string dayTimeAverageUnit;
        private string nightTimeAverageUnit;
        private bool isWeekGraphEnable;
        private bool isMonthGraphEnable;
        private bool dataExists;
        /// <summary>
        /// Also written by the DataExists setter, so it follows the DataExists flag of the item
        /// last displayed.
        /// </summary>
        private bool firstLoadingCompleted;
        private int selectedWeekIndex;
        private int selectedMonthIndex;
        private int maxNumberOfItem;
        private bool isDayExpanded;
        private bool isNightExpanded;
        /// <summary>
        /// Oldest to newest, because every period is inserted at index 0; the last item is the most
        /// recent week.
        /// </summary>
        private ObservableCollection<HeartRateData> listOfWeekData;
        private ObservableCollection<HeartRateData> listOfMonthData;
        private HeartRateData currentWeeklyHeartRateData;
        private HeartRateData currentMonthHeartRateData;

        // The loads of earlier periods, one at a time
        private System.Threading.Tasks.Task previousWeekLoad = System.Threading.Tasks.Task.CompletedTask;
        private System.Threading.Tasks.Task previousMonthLoad = System.Threading.Tasks.Task.CompletedTask;

        // Dates of the period being fetched and of the last fetched period
        internal DateTime weekStartDate;
        internal DateTime weekEndDate;
        internal DateTime monthStartDate;
        internal DateTime monthEndDate;
        /// <summary>
        /// Copies of the range that was current when the dates last stepped back; the restore
        /// methods copy them into the current range. Until the first step they keep the default
        /// DateTime value.
        /// </summary>
        internal DateTime lastFetchedWeekStartDate;
        internal DateTime lastFetchedWeekEndDate;
        internal DateTime lastFetchedMonthStartDate;
        internal DateTime lastFetchedMonthEndDate;

        /// <summary>
        /// Limits the MONTH-then-WEEK switch in OnPageAppearing to the first appearance, so
        /// returning to the page keeps the tab the user chose.
        /// </summary>
        private bool isScreenFinishedLoadingFirstTime;
        /// <summary>
        /// When true, reaching index 0 does not page back, so only the periods loaded first are
        /// shown.
        /// </summary>
        private readonly bool isOnBoardingFlow;

        #endregion

        #region Properties

        /// <summary>
        /// Sets the graph flags before storing the value: WEEK shows only the week graph, and any
        /// other value shows only the month graph.
        /// </summary>
        public ActivePdsSection CurrentActiveView
        {
            get => isHeartRateActiveSection;
            set
            {
                if (value == ActivePdsSection.WEEK)
                {
                    IsWeekGraphEnable = true;
                    IsMonthGraphEnable = false;
                }
                else
                {
                    IsMonthGraphEnable = true;
                    IsWeekGraphEnable = false;
                }

                SetProperty(ref isHeartRateActiveSection, value);
            }
        }

        public ObservableCollection<HeartRateAverageViewModel> DayAverages
        {
            get => dayAverages;
            set => SetProperty(ref dayAverages, value);
        }

        public ObservableCollection<HeartRateAverageViewModel> NightAverages
        {
            get => nightAverages;
            set => SetProperty(ref nightAverages, value);
        }

        /// <summary>
        /// A non-null item refreshes the averages, units and date text through
        /// GetCurrentActiveDailyData; null only stores the value.
        /// </summary>
        public HeartRateData CurrentMonthHeartRateData
        {
            get => currentMonthHeartRateData;
            set
            {
                SetProperty(ref currentMonthHeartRateData, value);
                if (value != null)
                {
                    GetCurrentActiveDailyData(value);
                }
            }
        }

        /// <summary>
        /// Works like the month item; ShowLatestWeekData sets it directly on Android, and
        /// OnScrollCompleted reads it again.
        /// </summary>
        public HeartRateData CurrentWeeklyHeartRateData
        {
            get => currentWeeklyHeartRateData;
            set
            {
                SetProperty(ref currentWeeklyHeartRateData, value);
                if (value != null)
                {
                    GetCurrentActiveDailyData(value);
                }
            }
        }

        /// <summary>
        /// Index 0 is the oldest loaded week, so reaching it asks LoadMoreWeeksIfAvailable for the
        /// week before it, except in the onboarding flow. Setting the index does not by itself
        /// refresh the averages; callers that need that also call GetCurrentActiveDailyData.
        /// </summary>
        public int SelectedWeekIndex
        {
            get => selectedWeekIndex;
            set
            {
                SetProperty(ref selectedWeekIndex, value);
                logger.Debug("Selected week index changed: {SelectedWeekIndex}", value);
                if (value == 0 && !isOnBoardingFlow)
                {
                    LoadMoreWeeksIfAvailable();
                }
            }
        }

        /// <summary>
        /// Same paging rule as SelectedWeekIndex, for months.
        /// </summary>
        public int SelectedMonthIndex
        {
            get => selectedMonthIndex;
            set
            {
                SetProperty(ref selectedMonthIndex, value);
                logger.Debug("Selected month index changed: {SelectedMonthIndex}", value);
                if (value == 0 && !isOnBoardingFlow)
                {
                    LoadMoreMonthsIfAvailable();
                }
            }
        }

        /// <summary>
        /// 7 in week view and 31 in month view, set by the view commands; the constructor starts it
        /// at 7.
        /// </summary>
        public int MaxNumberOfItem
        {
            get => maxNumberOfItem;
            set => SetProperty(ref maxNumberOfItem, value);
        }

        public string DayTimeAverageValue
        {
            get => dayTimeAverageValue;
            set => SetProperty(ref dayTimeAverageValue, value);
        }

        public string NightTimeAverageValue
        {
            get => nightTimeAverageValue;
            set => SetProperty(ref nightTimeAverageValue, value);
        }

        public string DayTimeAverageUnit
        {
            get => dayTimeAverageUnit;
            set => SetProperty(ref dayTimeAverageUnit, value);
        }

        public string NightTimeAverageUnit
        {
            get => nightTimeAverageUnit;
            set => SetProperty(ref nightTimeAverageUnit, value);
        }

        public string DayTimeAverageDateRangeString
        {
            get => dayTimeAverageDateRangeString;
            set => SetProperty(ref dayTimeAverageDateRangeString, value);
        }

        public string NightTimeAverageDateRangeString
        {
            get => nightTimeAverageDateRangeString;
            set => SetProperty(ref nightTimeAverageDateRangeString, value);
        }

        public bool IsWeekGraphEnable
        {
            get => isWeekGraphEnable;
            set => SetProperty(ref isWeekGraphEnable, value);
        }

        public bool IsMonthGraphEnable
        {
            get => isMonthGraphEnable;
            set => SetProperty(ref isMonthGraphEnable, value);
        }

        public ObservableCollection<HeartRateData> ListOfWeekData
        {
            get => listOfWeekData;
            set => SetProperty(ref listOfWeekData, value);
        }

        public ObservableCollection<HeartRateData> ListOfMonthData
        {
            get => listOfMonthData;
            set => SetProperty(ref listOfMonthData, value);
        }

        /// <summary>
        /// Copies its value into FirstLoadingCompleted, so displaying a placeholder item
        /// (DataExists false) also clears that flag.
        /// </summary>
        public bool DataExists
        {
            get => dataExists;
            set
            {
                SetProperty(ref dataExists, value);
                FirstLoadingCompleted = value;
            }
        }

        public bool FirstLoadingCompleted
        {
            get => firstLoadingCompleted;
            set => SetProperty(ref firstLoadingCompleted, value);
        }

        public bool IsDayExpanded
        {
            get => isDayExpanded;
            set => SetProperty(ref isDayExpanded, value);
        }

        public bool IsNightExpanded
        {
            get => isNightExpanded;
            set => SetProperty(ref isNightExpanded, value);
        }

        public ICommand WeekViewCommand { get; set; }

        public ICommand MonthViewCommand { get; set; }

        public ICommand ScrollCompletedCommand { get; set; }

        public ICommand ExpandCollapseCommand { get; set; }

        #endregion

        #region Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="HeartRatePdsViewModel" /> class.
        /// </summary>
        /// <param name="patientHealthDataProvider">The patient health data provider.</param>
        public HeartRatePdsViewModel(IPatientHealthDataProvider patientHealthDataProvider = null, bool isOnBoarding = false)
        {
            // DataExists = true below also sets FirstLoadingCompleted to true; that flag is set
            // back to false further down.
            IsWeekGraphEnable = true;
            IsMonthGraphEnable = true;
            DataExists = true;
            MaxNumberOfItem = 7;
            IsDayExpanded = true;
            IsNightExpanded = true;

            heartRateUiService = new HeartRateUiService();

            // With an injected provider the feature configuration is not read, so pdsConfiguration
            // stays null.
            if (patientHealthDataProvider is not null)
            {
                this.patientHealthDataProvider = patientHealthDataProvider;
            }
            else
            {
                // Configuration management
                FlexConfigurationParameters featureConfigurationParameters = v_FeatureConfigurationService.GetFeatureConfigurationParameters();
                pdsConfiguration = v_FeatureConfigurationService.GetPDSConfiguration(featureConfigurationParameters);

                // The identity returned for DeviceCommunicationId is cast explicitly to
                // CareLinkIdentity, so an identity of another runtime type makes construction
                // throw InvalidCastException.
                this.patientHealthDataProvider = new PatientHealthDataProvider(
                    (CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId),
                    pdsConfiguration);
            }

            WeekViewCommand = new Command(OnWeekViewSelected);
            MonthViewCommand = new Command(OnMonthViewSelected);
            ScrollCompletedCommand = new Command(OnScrollCompleted);
            // Must come after DataExists = true, which set this flag to true.
            FirstLoadingCompleted = false;
            ListOfWeekData = new ObservableCollection<HeartRateData>();
            ListOfMonthData = new ObservableCollection<HeartRateData>();

            // Dates initialization
            DateTime currentDate = DateTime.UtcNow.Date;
            weekEndDate = currentDate.AddDays(-1);
            weekStartDate = weekEndDate.AddDays(-6);
            monthEndDate = DateTime.UtcNow.Date.AddDays(-1);
            monthStartDate = monthEndDate.AddDays(-30);
            DayTimeAverageUnit = TranslateExtensionForViewModel.Localize(Constants.AverageBpmTrendUnitResourceKey);
            NightTimeAverageUnit = TranslateExtensionForViewModel.Localize(Constants.AverageBpmTrendUnitResourceKey);
            ExpandCollapseCommand = new Command<HeartRateAverageViewModel>(ExpandCollapseCommandExecute);

            // OnBoarding Flow Init
            isOnBoardingFlow = isOnBoarding;
        }
        #endregion

        #region Block for handling page appearing

        public override void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            // BY default we are setting the month view to true to bypass setting it again do keep in mind
            // Note way around it would have been to use a temp value 
            if (!isScreenFinishedLoadingFirstTime)
            {
                // Passing through MONTH first makes WEEK a change from the previous value, and it
                // leaves the week graph enabled and the month graph disabled.
                CurrentActiveView = ActivePdsSection.MONTH;
                CurrentActiveView = ActivePdsSection.WEEK;
                isScreenFinishedLoadingFirstTime = true;
            }
        }

        /// <summary>
        /// Chooses between opening the onboarding page and loading data; without a registered
        /// IOnboardingStatusProvider the status stays NotStarted.
        /// </summary>
        public override void OnPageAppeared()
        {
            base.OnPageAppeared();

            IOnboardingStatusProvider onboardingStatusProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
            OnboardingStatus onboardingStatus = OnboardingStatus.NotStarted;
            if (onboardingStatusProvider != null)
            {
                onboardingStatus = onboardingStatusProvider.GetOnboardingStatus(OnboardingWorkflow.Pds_HeartRate);
            }

            // The onboarding page opens only while v_OnBoardingDisplayStatus still has its default
            // value and onboarding has not started; the navigation is posted to the main thread.
            if (v_OnBoardingDisplayStatus == default && onboardingStatus == OnboardingStatus.NotStarted)
            {
                v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<HeartRatePdsOnBoardingViewModel>(null, false, true));
            }

            // Week data loads only when onboarding is Completed and the list is still empty, so
            // coming back to the page does not fetch again, and any other status loads nothing.
            // The fetch runs on a thread-pool task that is not awaited.
            if (onboardingStatus == OnboardingStatus.Completed && ListOfWeekData.Count == 0)
            {
                System.Threading.Tasks.Task.Run(FetchWeeklyHeartRateInfo);
            }
        }

        #endregion

        #region Block to handle API requests

        /// <summary>
        /// Fetches the monthly heart rate information.
        /// </summary>
        private async System.Threading.Tasks.Task FetchMonthlyHeartRateInfo()
        {
            await LoadMonthHealthDesktopData();
            // The list stays empty when the load stopped on a 204 reply; otherwise the last index
            // is the latest month.
            if (ListOfMonthData.Count > 0)
            {
                SelectedMonthIndex = ListOfMonthData.Count - 1;
            }
        }

        /// <summary>
        /// Fetches the weekly heart rate information.
        /// </summary>
        private async System.Threading.Tasks.Task FetchWeeklyHeartRateInfo()
        {
            await LoadDailyHealthDesktopData();
            if (ListOfWeekData.Count > 0)
            {
                SelectedWeekIndex = ListOfWeekData.Count - 1;
            }
        }

        /// <summary>
        /// Fetches two months into a local list before publishing it: first the trailing 31-day
        /// window, then the calendar month before it, each inserted at index 0. Only when both
        /// fetches return true is the list assigned to ListOfMonthData. After 2000 ms,
        /// ShowLatestMonthData then runs on the main thread to select the latest month and close
        /// the pop-up. A false result means a 204 reply, whose pop-up was already closed inside the
        /// fetch, so those branches just return.
        /// </summary>
        internal async System.Threading.Tasks.Task LoadMonthHealthDesktopData()
        {
            ObservableCollection<HeartRateData> listMonthData = new ObservableCollection<HeartRateData>();
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(
                PopUpNames.SignInWaitingPopUp, null, null, null));
            bool success = await FetchingHealthDesktopMonthData(listMonthData);

            if (success)
            {
                // The second range is a whole calendar month, which can share days with the
                // trailing 31-day window fetched first.
                UpdateDatesToPreviousMonth();

                success = await FetchingHealthDesktopMonthData(listMonthData);
                if (success)
                {
                    // Stepping once more leaves the dates on the month before the two loaded ones,
                    // ready for the first page-back request.
                    UpdateDatesToPreviousMonth();
                    ListOfMonthData = listMonthData;
                    await WaitAndExecute(TimeSpan.FromMilliseconds(2000),
                        () => v_CrossPlatformService.InvokeOnMainThread(ShowLatestMonthData));
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Works like LoadMonthHealthDesktopData for weeks, except that the second range is snapped
        /// to a Sunday-to-Saturday week before it is fetched.
        /// </summary>
        internal async System.Threading.Tasks.Task LoadDailyHealthDesktopData()
        {
            ObservableCollection<HeartRateData> listWeekData = new ObservableCollection<HeartRateData>();
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(
                PopUpNames.SignInWaitingPopUp, null, null, null));
            bool success = await FetchingHealthDesktopWeekData(listWeekData);
            if (success)
            {
                // The current 7-day range always holds a Saturday, and the first one found becomes
                // the new end unless it already is the end. If yesterday was a Wednesday, the
                // range runs Thursday to Wednesday, the Saturday found is its third day, and the
                // second fetch covers the Sunday-to-Saturday week ending there, sharing Thursday
                // to Saturday with the first. If yesterday was a Saturday, the Saturday found
                // equals weekEndDate, so the end moves back 7 days to the Saturday before.
                DateTime lastWeekendDate = GetNextWeekWithFirstDaySunday(weekStartDate, weekEndDate);

                weekEndDate = lastWeekendDate == weekEndDate ?
                    weekEndDate.AddDays(-7) : lastWeekendDate;
                weekStartDate = weekEndDate.AddDays(-6);

                success = await FetchingHealthDesktopWeekData(listWeekData);
                if (success)
                {
                    // This is the first step through UpdateDatesToPreviousWeek in this load, so
                    // the lastFetched week fields are set here; the range then moves to the
                    // Sunday-to-Saturday week before the two loaded.
                    UpdateDatesToPreviousWeek();
                    ListOfWeekData = listWeekData;
                    await WaitAndExecute(TimeSpan.FromMilliseconds(2000)
                        , () =>
                        v_CrossPlatformService.InvokeOnMainThread(ShowLatestWeekData));
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Selects the latest week and closes the waiting pop up.
        /// </summary>
        private void ShowLatestWeekData()
        {
            if (ListOfWeekData.Count > 0)
            {
                // On Android the latest item is assigned directly, and that assignment refreshes
                // the averages; on other platforms only the index is set. The pop-up is closed
                // even when the list is empty.
                if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
                {
                    CurrentWeeklyHeartRateData = ListOfWeekData[ListOfWeekData.Count - 1];
                }
                else
                {
                    SelectedWeekIndex = ListOfWeekData.Count - 1;
                }
            }

            v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
        }

        /// <summary>
        /// Selects the latest month and closes the waiting pop up.
        /// </summary>
        private void ShowLatestMonthData()
        {
            if (ListOfMonthData.Count > 0)
            {
                // Same platform split as ShowLatestWeekData, for months.
                if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
                {
                    CurrentMonthHeartRateData = ListOfMonthData[ListOfMonthData.Count - 1];
                }
                else
                {
                    SelectedMonthIndex = ListOfMonthData.Count - 1;
                }
            }

            v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
        }

        /// <summary>
        /// Starts fetching the week before the oldest loaded one while weekEndDate is not earlier
        /// than the configured oldest date, which is parsed from a string with Convert.ToDateTime.
        /// A new load starts only once the previous one has completed, so repeated index-0
        /// selections cannot fetch the same range twice; requests made meanwhile are dropped, not
        /// queued.
        /// </summary>
        private void LoadMoreWeeksIfAvailable()
        {
            DateTime oldestFetchedDate = pdsConfiguration == null
                ? new PdsConfiguration().OldestFetchedDate
                : Convert.ToDateTime(pdsConfiguration.OldestFetchedDate);
            if (weekEndDate >= oldestFetchedDate && previousWeekLoad.IsCompleted)
            {
                previousWeekLoad = LoadPreviousWeekData();
            }
        }

        /// <summary>
        /// Month counterpart of LoadMoreWeeksIfAvailable, checked against monthEndDate and
        /// previousMonthLoad.
        /// </summary>
        private void LoadMoreMonthsIfAvailable()
        {
            DateTime oldestFetchedDate = pdsConfiguration == null
                ? new PdsConfiguration().OldestFetchedDate
                : Convert.ToDateTime(pdsConfiguration.OldestFetchedDate);
            if (monthEndDate >= oldestFetchedDate && previousMonthLoad.IsCompleted)
            {
                previousMonthLoad = LoadPreviousMonthData();
            }
        }

        /// <summary>
        /// Inserts straight into the bound ListOfWeekData at index 0 without a pop-up; the dates
        /// step back only when the fetch returns true.
        /// </summary>
        private async System.Threading.Tasks.Task LoadPreviousWeekData()
        {
            if (await FetchingHealthDesktopWeekData(ListOfWeekData))
            {
                UpdateDatesToPreviousWeek();
            }
        }

        private async System.Threading.Tasks.Task LoadPreviousMonthData()
        {
            if (await FetchingHealthDesktopMonthData(ListOfMonthData))
            {
                UpdateDatesToPreviousMonth();
            }
        }

        /// <summary>
        /// Fetches weekStartDate to weekEndDate. It returns false only for a successful 204 reply,
        /// after closing the pop-up and showing the unenrollment screen, and callers then stop. Any
        /// other success, or a failure that still carries data, goes to
        /// HandleWeeklyHeartRateResult. A failure without data either adds an empty chart and
        /// reports the error, when the week view is active, or restores the dates; both paths
        /// return true, so callers still step the dates.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> FetchingHealthDesktopWeekData(
    ObservableCollection<HeartRateData> listWeekData)
        {
            // Every branch sets the completion source before it is awaited, so the await finishes
            // at once and Result does not block.
            System.Threading.Tasks.TaskCompletionSource<bool> tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            var result = await patientHealthDataProvider.GetHeartRateInfoForTimePeriod(
         weekStartDate, weekEndDate);

            if (result.Status == ApiCallStatus.Success &&
                result.HttpStatusCode == HttpStatusCode.NoContent)
            {
                logger.Debug("HeartRateViewModel 204 returned");
                v_CrossPlatformService.InvokeOnMainThread(() => { v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp); });

                await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.Heartrate);
                tcs.SetResult(false);
            }
            else if (result.Status == ApiCallStatus.Success || (result.Status != ApiCallStatus.Success
                && result.ResultData != null))
            {
                HandleWeeklyHeartRateResult(listWeekData, result);
                tcs.SetResult(true);
            }
            else
            {
                // Trace with LoadPreviousWeekData as caller while the month tab is active: after
                // week A was fetched, lastFetched holds A and the current range is B. If B fails,
                // the restore sets the current range back to A. The caller's
                // UpdateDatesToPreviousWeek then moves it to B again, so B is retried on the next
                // page-back request.
                if (CurrentActiveView == ActivePdsSection.WEEK)
                {
                    // If the heart rate have errors, we call the method to  display a blank window,
                    // and call the common fallback handling for success and error status   
                    AddEmptyGraphData(listWeekData);
                    v_ApplicationService.HandleGenericError(result);
                }
                else
                {
                    // restore for when we actually have to fetch for weekly again   
                    logger.Debug($"Response error encountered, restoring back to last fetched date {weekStartDate.ToString()} || {weekEndDate.ToString()}");
                    RestoreWeeksDateState();
                }

                tcs.SetResult(true);
            }

            await tcs.Task;
            return tcs.Task.Result;
        }

        /// <summary>
        /// Month counterpart of FetchingHealthDesktopWeekData with the same three outcomes, using
        /// the month dates, MONTH as the active-view test and RestoreDatesState.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> FetchingHealthDesktopMonthData(ObservableCollection<HeartRateData> listMonthData)
        {
            System.Threading.Tasks.TaskCompletionSource<bool> tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            var result = await patientHealthDataProvider.GetHeartRateInfoForTimePeriod(
      monthStartDate, monthEndDate);

            if (result.Status == ApiCallStatus.Success &&
                result.HttpStatusCode == HttpStatusCode.NoContent)
            {
                logger.Debug("HeartRateViewModel 204 returned");
                v_CrossPlatformService.InvokeOnMainThread(() => { v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp); });

                await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.Heartrate);
                tcs.SetResult(false);
            }
            else if (result.Status == ApiCallStatus.Success || (result.Status != ApiCallStatus.Success
                && result.ResultData != null))
            {
                HandleMonthlyHeartRateResult(listMonthData, result);

                tcs.SetResult(true);
            }
            else
            {
                if (CurrentActiveView == ActivePdsSection.MONTH)
                {
                    // If the heart rate have errors, we call the method to  display a blank window
                    AddEmptyGraphData(listMonthData);
                    v_ApplicationService.HandleGenericError(result);

                }
                else
                {
                    // restore for when we actually have to fetch for monthly again               
                    logger.Debug($"Response error encountered, restoring back to last fetched date {monthStartDate.ToString()} || {monthEndDate.ToString()}");
                    RestoreDatesState();
                }

                tcs.SetResult(true);

            }

            await tcs.Task;
            return tcs.Task.Result;
        }

        #endregion

        #region Block to handle results

        /// <summary>
        /// Inserts the response only while the week view is active. Otherwise nothing is inserted,
        /// and the dates go back to the last fetched range so that the caller's step back lands on
        /// this range again. Data that came with a failed status is still inserted, and the error
        /// is then passed to HandleGenericError. A null ResultData becomes an empty placeholder.
        /// </summary>
        private void HandleWeeklyHeartRateResult(
            ObservableCollection<HeartRateData> heartRateResultItems, ApiResult<HeartRateResponse> result)
        {
            HeartRateResponse heartRateResponse = result.ResultData;

            if (CurrentActiveView == ActivePdsSection.WEEK)
            {
                if (heartRateResponse != null)
                {
                    InsertHeartRateData(
                        heartRateResultItems, heartRateResponse, weekStartDate, weekEndDate);

                    if (result.Status == ApiCallStatus.Success)
                    {
                        logger.Debug("Heart rate data received for the week");
                    }
                    else
                    {
                        v_ApplicationService.HandleGenericError(result);
                    }
                }
                else
                {
                    AddEmptyGraphData(heartRateResultItems);
                }
            }
            else
            {
                logger.Debug($"Response error encountered, restoring back to last fetched date {weekStartDate.ToString()} || {weekEndDate.ToString()}");
                RestoreWeeksDateState();
            }
        }

        /// <summary>
        /// Same rules as HandleWeeklyHeartRateResult, with the month dates and RestoreDatesState.
        /// </summary>
        private void HandleMonthlyHeartRateResult(
            ObservableCollection<HeartRateData> heartRateResultItems, ApiResult<HeartRateResponse> result)
        {
            HeartRateResponse heartRateResponse = result.ResultData;

            if (CurrentActiveView == ActivePdsSection.MONTH)
            {
                // If the heart rate was fetched, we would delegate to the method in place. Do note that there can 
                // be an instance where there is a valid heart rate info, but the status is not SUCCESS, this happens
                // when we have more than 90 days to fetch the data for, hence this is why there is a check with
                // the heart rate info being actually set
                if (heartRateResponse != null)
                {
                    InsertHeartRateData(
                        heartRateResultItems, heartRateResponse, monthStartDate, monthEndDate);

                    if (result.Status == ApiCallStatus.Success)
                    {
                        logger.Debug("Heart rate data received for the month");
                    }
                    else
                    {
                        v_ApplicationService.HandleGenericError(result);
                    }
                }
                else
                {
                    AddEmptyGraphData(heartRateResultItems);
                }
            }
            else
            {
                logger.Debug($"Response error encountered, restoring back to last fetched date {monthStartDate.ToString()} || {monthEndDate.ToString()}");
                RestoreDatesState();
            }
        }

        /// <summary>
        /// Builds one period item at index 0, which keeps each list oldest first; both week and
        /// month lists pass through here despite the parameter name. Graph data comes from
        /// HeartRateUiService for the active view and the given range, and each missing average
        /// becomes the dash placeholder constant instead of a number string.
        /// </summary>
        private void InsertHeartRateData(
            ObservableCollection<HeartRateData> currentMonthData, HeartRateResponse heartRateResponse,
            DateTime startDate, DateTime endDate)
        {
            currentMonthData.Insert(0, new HeartRateData()
            {
                StartDate = startDate,
                EndDate = endDate,
                DataExists = true,
                GraphData = heartRateUiService.GetHeartRateUIDataFromResponse(
                    CurrentActiveView, heartRateResponse, startDate, endDate),
                AverageDayTimeHeartRate =
                    heartRateResponse.AverageHeartRateOverRange.AverageDayHeartRate != null
                    ? heartRateResponse.AverageHeartRateOverRange.AverageDayHeartRate.Value.ToString()
                        : Constants.AverageDoubleNullCheckerDashString,
                AverageNightTimeHeartRate =
                    heartRateResponse.AverageHeartRateOverRange.AverageNightHeartRate != null
                    ? heartRateResponse.AverageHeartRateOverRange.AverageNightHeartRate.Value.ToString()
                        : Constants.AverageDoubleNullCheckerDashString
            });
        }

        /// <summary>
        /// Placeholder for a period with no data: its DataExists is false, so displaying it clears
        /// DataExists and FirstLoadingCompleted.
        /// </summary>
        private void AddEmptyGraphData(ObservableCollection<HeartRateData> heartRateItems)
        {
            InsertEmptyGraphData(heartRateItems, false);
        }

        private void InsertEmptyGraphData(ObservableCollection<HeartRateData> heartRateItems, bool dataExists)
        {
            // Insert a dummy value which would allow it to display an empty chart
            if (CurrentActiveView == ActivePdsSection.WEEK)
            {
                heartRateItems.Insert(0, new HeartRateData()
                {
                    StartDate = weekStartDate,
                    EndDate = weekEndDate,
                    DataExists = dataExists,
                    GraphData = heartRateUiService.GetEmptyGraphData(CurrentActiveView, weekStartDate, weekEndDate),
                    AverageDayTimeHeartRate = Constants.AverageDoubleNullCheckerDashString,
                    AverageNightTimeHeartRate = Constants.AverageDoubleNullCheckerDashString
                });
            }
            else
            {
                heartRateItems.Insert(0, new HeartRateData()
                {
                    StartDate = monthStartDate,
                    EndDate = monthEndDate,
                    DataExists = dataExists,
                    GraphData = heartRateUiService.GetEmptyGraphData(CurrentActiveView, monthStartDate, monthEndDate),
                    AverageDayTimeHeartRate = Constants.AverageDoubleNullCheckerDashString,
                    AverageNightTimeHeartRate = Constants.AverageDoubleNullCheckerDashString
                });
            }
        }

        /// <summary>
        /// Updates the displayed averages for the selected item.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void GetCurrentActiveDailyData(HeartRateData selectedItem)
        {
            // Each call replaces DayAverages and NightAverages with new one-item collections built
            // from the item's day and night point lists. It then copies the item's averages and
            // DataExists, localizes the units again, rebuilds the date text and expands both
            // sections.
            ObservableCollection<HeartRateAverageViewModel> dayPoints = new ObservableCollection<HeartRateAverageViewModel>();
            dayPoints.Add(new HeartRateAverageViewModel(
                TranslateExtensionForViewModel.Localize("PDS_Heartrate_DewDayTimeTitle_Text"),
                selectedItem.DayTimeHeartRatePoints,
                "PDS_Heartrate_DewDayTimeTitle_Text", true));

            ObservableCollection<HeartRateAverageViewModel> nightPoints = new ObservableCollection<HeartRateAverageViewModel>();
            nightPoints.Add(new HeartRateAverageViewModel(
                TranslateExtensionForViewModel.Localize("PDS_Heartrate_DewDayTimeTitle_Text"),
                selectedItem.NightTimeHeartRatePoints,
                "PDS_Heartrate_DewDayTimeTitle_Text", true));

            DayAverages = dayPoints;
            NightAverages = nightPoints;
            // Going through the DataExists setter also sets FirstLoadingCompleted to the same
            // value.
            DataExists = selectedItem.DataExists;
            DayTimeAverageValue = selectedItem.AverageDayTimeHeartRate;
            NightTimeAverageValue = selectedItem.AverageNightTimeHeartRate;
            DayTimeAverageUnit = TranslateExtensionForViewModel.Localize(Constants.AverageBpmTrendUnitResourceKey);
            NightTimeAverageUnit = TranslateExtensionForViewModel.Localize(Constants.AverageBpmTrendUnitResourceKey);
            GetCurrentActiveDailyDataInfo(selectedItem);
            IsDayExpanded = true;
            IsNightExpanded = true;
        }

        /// <summary>
        /// Sets the date range of the given heart rate data item.
        /// </summary>
        /// <param name="heartRateDataItem">The heart rate data item.</param>
        private void GetCurrentActiveDailyDataInfo(HeartRateData heartRateDataItem)
        {
            string currentWeekRange;
            // The start always uses the PDS_Heart_DateFormat_MonthAndDate format. The end uses
            // ShortMonthAndDate when the range crosses into another month and DateAndMonth when
            // both dates share a month. Both parts use ApplyCultureInfo and are joined by
            // Constants.EMDASH.
            if (heartRateDataItem.StartDate.Month != heartRateDataItem.EndDate.Month)
            {
                currentWeekRange = $"{heartRateDataItem.StartDate.ToString(TranslateExtensionForViewModel.Localize("PDS_Heart_DateFormat_MonthAndDate"), ApplyCultureInfo())}" +
                    $"{Constants.EMDASH}" +
                    $"{heartRateDataItem.EndDate.ToString(TranslateExtensionForViewModel.Localize("PDS_Heart_DateFormat_ShortMonthAndDate"), ApplyCultureInfo())}";
            }
            else
            {
                currentWeekRange = $"{heartRateDataItem.StartDate.ToString(TranslateExtensionForViewModel.Localize("PDS_Heart_DateFormat_MonthAndDate"), ApplyCultureInfo())}" +
                $"{Constants.EMDASH}" +
                $"{heartRateDataItem.EndDate.ToString(TranslateExtensionForViewModel.Localize("PDS_Heart_DateFormat_DateAndMonth"), ApplyCultureInfo())}";
            }

            DayTimeAverageDateRangeString = DateTimeExtension.GetDateWithLTRMarker(currentWeekRange);
            // The night label reuses the day text after GetDateWithLTRMarker has been applied to
            // it.
            NightTimeAverageDateRangeString = DayTimeAverageDateRangeString;
        }

        #endregion

        #region Block to handle dates

        /// <summary>
        /// Saves the current range as last fetched, then moves to the 7 days ending the day before
        /// its start; a Sunday-to-Saturday range becomes the Sunday-to-Saturday week before it.
        /// </summary>
        private void UpdateDatesToPreviousWeek()
        {
            lastFetchedWeekStartDate = weekStartDate;
            lastFetchedWeekEndDate = weekEndDate;
            weekEndDate = weekStartDate.AddDays(-1);
            weekStartDate = weekEndDate.AddDays(-6);
        }

        /// <summary>
        /// Saves the current range, then moves to the whole calendar month before the month of
        /// monthEndDate. Example: with monthEndDate on day 15 and a previous month of 30 days, the
        /// new range is day 1 to day 30 of that previous month. AddMonths clamps a day that is too
        /// large for the shorter month, which does not change the month chosen.
        /// </summary>
        private void UpdateDatesToPreviousMonth()
        {
            lastFetchedMonthStartDate = monthStartDate;
            lastFetchedMonthEndDate = monthEndDate;
            DateTime startOfTheMonth = monthEndDate.AddMonths(-1);
            monthStartDate = new DateTime(startOfTheMonth.Year, startOfTheMonth.Month, 1);
            monthEndDate = new DateTime(startOfTheMonth.Year, startOfTheMonth.Month, DateTime.DaysInMonth(startOfTheMonth.Year, startOfTheMonth.Month));
        }

        /// <summary>
        /// Used when a month result arrives while the week view is active; the next
        /// UpdateDatesToPreviousMonth recomputes the same skipped month from these restored values.
        /// </summary>
        private void RestoreDatesState()
        {
            monthStartDate = lastFetchedMonthStartDate;
            monthEndDate = lastFetchedMonthEndDate;
            logger.Debug("Last fetched date for month: " + monthStartDate.ToString() + 
                " || Old fetched date for month: " + monthEndDate.ToString());
        }

        /// <summary>
        /// Week counterpart of RestoreDatesState; the next UpdateDatesToPreviousWeek lands on the
        /// skipped week again.
        /// </summary>
        private void RestoreWeeksDateState()
        {
            weekStartDate = lastFetchedWeekStartDate;
            weekEndDate = lastFetchedWeekEndDate;
            logger.Debug($"Fetching data between these specific dates for a week {weekStartDate.ToString()} || {weekEndDate.ToString()}");
        }

        #endregion

        /// <summary>
        /// Goes back.
        /// </summary>
        public override void GoBack()
        {
            GoToHealthInfo();
            base.GoBack();
        }

        /// <summary>
        /// Closes the waiting popup that a period still being fetched has open.
        /// </summary>
        private void GoToHealthInfo()
        {
            v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
        }

        /// <summary>
        /// expand collapse command
        /// </summary>
        private void ExpandCollapseCommandExecute(HeartRateAverageViewModel group)
        {
            group.Expanded = !group.Expanded;
        }

        /// <summary>
        /// Week view command.
        /// </summary>
        private void OnWeekViewSelected()
        {
            // Selects the latest week and refreshes the averages explicitly, since setting
            // SelectedWeekIndex does not. With a single item the index is 0, which also starts
            // paging back one week outside the onboarding flow. Nothing is fetched here when the
            // list is empty.
            CurrentActiveView = ActivePdsSection.WEEK;
            MaxNumberOfItem = 7;
            if (ListOfWeekData.Count > 0)
            {
                SelectedWeekIndex = ListOfWeekData.Count - 1;
                GetCurrentActiveDailyData(ListOfWeekData[SelectedWeekIndex]);
            }
        }

        /// <summary>
        /// Month view command.
        /// </summary>
        private void OnMonthViewSelected()
        {
            // On the first selection the list is empty, so two months load on a thread-pool task
            // and ShowLatestMonthData selects the latest when they are done. Later selections
            // reselect the latest month and refresh the averages at once.
            CurrentActiveView = ActivePdsSection.MONTH;
            MaxNumberOfItem = 31;
            if (ListOfMonthData.Count == 0)
            {
                System.Threading.Tasks.Task.Run(FetchMonthlyHeartRateInfo);
                return;
            }

            SelectedMonthIndex = ListOfMonthData.Count - 1;
            GetCurrentActiveDailyData(ListOfMonthData[SelectedMonthIndex]);
        }

        /// <summary>
        /// Info button command
        /// </summary>
        public ICommand InfoButtonCommand => new Command(async () => await InfoButtonAsync());

        /// <summary>
        /// The info buttons async
        /// </summary>
        private async System.Threading.Tasks.Task InfoButtonAsync()
        {
            await v_NavigationService.NavigateToAsync<HealthDataInfoViewModel>(PdsFeatureId.Heartrate, true, true);
        }

        /// <summary>
        /// Scroll completed command.
        /// </summary>
        private void OnScrollCompleted()
        {
            // Refreshes the averages and date text from the current weekly item.
            GetCurrentActiveDailyData(CurrentWeeklyHeartRateData);
        }

        #region helper methods

        /// <summary>
        /// Walks day by day from dateTimeTo up to dateTimeFrom inclusive and returns the first
        /// Saturday found. It returns DateTime.MinValue when there is none, such as when dateTimeTo
        /// is later than dateTimeFrom. The only caller passes weekStartDate then weekEndDate.
        /// </summary>
        private DateTime GetNextWeekWithFirstDaySunday(DateTime dateTimeTo, DateTime dateTimeFrom)
        {
            DateTime value = dateTimeTo;
            while (value <= dateTimeFrom)
            {
                if (value.DayOfWeek == DayOfWeek.Saturday)
                {
                    return value;
                }

                value = value.AddDays(1);
            }

            return DateTime.MinValue;
        }

        #endregion
    }
}
