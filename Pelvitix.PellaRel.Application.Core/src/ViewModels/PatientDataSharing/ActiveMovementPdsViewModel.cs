/*
 * Loads active-movement data one seven-day window at a time and keeps the weeks in ListOfWeekData
 * with the oldest first. weekStartDate and weekEndDate always hold the next week to fetch.
 * LoadWeekAsync requests that window, builds an ActiveMovementData, moves the window back seven
 * days, and then inserts the week at index 0 on the main thread. Setting SelectedWeekIndex shows a
 * week through CurrentWeekData, and selecting index 0 starts the next fetch.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharing.Model;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService.Model;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    /// <summary>
    /// The patient's active movement a week at a time, as HeartRatePdsViewModel shows the heart rate:
    /// the latest full week first (the week before today), an earlier week each time the first week
    /// is scrolled to, as far back as the PDS configuration's oldest date; each week's bar chart,
    /// its average and its daily totals (ActiveMovementDailyTotalViewModel). The first visit shows
    /// the walkthrough.
    /// </summary>
    public class ActiveMovementPdsViewModel : ViewModelBase
    {
        private readonly IPatientHealthDataProvider patientHealthDataProvider;
        private readonly PdsConfiguration pdsConfiguration;
        private readonly ActiveMovementUiService activeMovementUiService = new ActiveMovementUiService();
        private readonly bool isFromOnBoarding;
        private ObservableCollection<ActiveMovementData> listOfWeekData = new ObservableCollection<ActiveMovementData>();
        private ObservableCollection<ActiveMovementDailyTotalViewModel> dailyTotals;
        private ActiveMovementData currentWeekData;
        private int selectedWeekIndex;
        private bool firstLoadingCompleted;
        private string dateRange;
        /// <summary>
        /// The next window to fetch; LoadWeekAsync moves both fields back seven days after each
        /// request, and SelectedWeekIndex checks weekEndDate against the oldest fetched date.
        /// </summary>
        internal DateTime weekStartDate;
        internal DateTime weekEndDate;

        public ActiveMovementPdsViewModel(IPatientHealthDataProvider patientHealthDataProvider = null, bool isFromOnBoarding = false)
        {
            this.isFromOnBoarding = isFromOnBoarding;
            // When no provider is passed, one is built from the PDS configuration, which is kept
            // for the oldest-date limit; with an injected provider, pdsConfiguration stays null
            // and a new PdsConfiguration's OldestFetchedDate is used instead.
            if (patientHealthDataProvider == null)
            {
                pdsConfiguration = v_FeatureConfigurationService.GetPDSConfiguration(v_FeatureConfigurationService.GetFeatureConfigurationParameters());
                patientHealthDataProvider = new PatientHealthDataProvider((CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId), pdsConfiguration);
            }

            this.patientHealthDataProvider = patientHealthDataProvider;
            // The first window ends yesterday in UTC and spans seven days inclusive: if today is
            // the 15th, it covers the 8th through the 14th.
            weekEndDate = DateTime.UtcNow.Date.AddDays(-1);
            weekStartDate = weekEndDate.AddDays(-6);
            ExpandCollapseCommand = new Command<ActiveMovementDailyTotalViewModel>(group => group.Expanded = !group.Expanded);
        }

        public ActivePdsSection CurrentActiveView { get; set; } = ActivePdsSection.WEEK;

        public ObservableCollection<ActiveMovementData> ListOfWeekData
        {
            get => listOfWeekData;
            set => SetProperty(ref listOfWeekData, value);
        }

        /// <summary>
        /// The week shown; its daily totals are listed.
        /// </summary>
        public ActiveMovementData CurrentWeekData
        {
            get => currentWeekData;
            set
            {
                SetProperty(ref currentWeekData, value);
                if (value != null)
                {
                    DailyTotals = new ObservableCollection<ActiveMovementDailyTotalViewModel>
                    {
                        new ActiveMovementDailyTotalViewModel(TranslateExtensionForViewModel.Localize("PDS_ActiveMovement_DailyTotals_Text"), value.ActiveMovementPoints, "ActiveMovementDailyTotals", true),
                    };
                    DateRange = $"{value.StartDate.ToString(TranslateExtensionForViewModel.Localize("PDS_Heart_DateFormat_MonthAndDate"), ApplyCultureInfo())}{Constants.EMDASH}{value.EndDate.ToString(TranslateExtensionForViewModel.Localize("PDS_Heart_DateFormat_DateAndMonth"), ApplyCultureInfo())}";
                }
            }
        }

        /// <summary>
        /// The index of the week shown; the first (earliest) week fetches the week before it.
        /// </summary>
        public int SelectedWeekIndex
        {
            get => selectedWeekIndex;
            set
            {
                SetProperty(ref selectedWeekIndex, value);
                // An out-of-range index is still stored but leaves CurrentWeekData unchanged.
                if (value >= 0 && value < ListOfWeekData.Count)
                {
                    CurrentWeekData = ListOfWeekData[value];
                }

                // Index 0 fetches the next earlier week, but not before the first load has
                // completed, not when the page came from onboarding, and not once the next window
                // ends before the oldest fetched date; the task is not awaited.
                if (value == 0 && FirstLoadingCompleted && !isFromOnBoarding && weekEndDate >= (pdsConfiguration?.OldestFetchedDate ?? new PdsConfiguration().OldestFetchedDate))
                {
                    _ = LoadWeekAsync();
                }
            }
        }

        public ObservableCollection<ActiveMovementDailyTotalViewModel> DailyTotals
        {
            get => dailyTotals;
            set => SetProperty(ref dailyTotals, value);
        }

        public string DateRange
        {
            get => dateRange;
            set => SetProperty(ref dateRange, value);
        }

        public bool FirstLoadingCompleted
        {
            get => firstLoadingCompleted;
            set => SetProperty(ref firstLoadingCompleted, value);
        }

        public ICommand ExpandCollapseCommand { get; }

        public ICommand InfoButtonCommand => new Command(async () => await v_NavigationService.NavigateToAsync<HealthDataInfoViewModel>(PdsFeatureId.ActiveMovement, true, true));

        public override void OnPageAppeared()
        {
            base.OnPageAppeared();
            if (isFromOnBoarding)
            {
                return;
            }

            // A walkthrough that has not started takes precedence over loading; otherwise a load
            // starts only while the list is empty, so the page appearing again does not refetch.
            if (ViewModelLocator.Resolve<IOnboardingStatusProvider>().GetOnboardingStatus(OnboardingWorkflow.Pds_ActiveMovement) == OnboardingStatus.NotStarted)
            {
                v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<ActiveMovementPdsOnBoardingViewModel>(null, false, true));
            }
            else if (ListOfWeekData.Count == 0)
            {
                _ = LoadWeekAsync();
            }
        }

        /// <summary>
        /// Fetches the week before the earliest one shown and puts it first.
        /// </summary>
        internal async Task LoadWeekAsync()
        {
            var result = await patientHealthDataProvider.GetActiveMomentForTimeperiod(weekStartDate, weekEndDate);
            // A successful call answered with HTTP 204 No Content leads to the unenrollment screen
            // and cleanup, and no week is added.
            if (result.Status == ApiCallStatus.Success && result.HttpStatusCode == HttpStatusCode.NoContent)
            {
                await DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId.ActiveMovement);
                return;
            }

            // Only a failure with no ResultData stops here; a failed call that still carries data
            // goes on to build the week.
            if (result.Status != ApiCallStatus.Success && result.ResultData == null)
            {
                v_ApplicationService.HandleGenericError(result);
                return;
            }

            var response = result.ResultData;
            var average = response?.AverageActivityOverRange;
            // Hours are the truncated total hours and minutes the minutes component, so an average
            // of 1 day 2 hours 5 minutes gives "26" and "5"; with no average, both show the dash
            // placeholder.
            var week = new ActiveMovementData
            {
                StartDate = weekStartDate,
                EndDate = weekEndDate,
                DataExists = response?.ActivityData?.Count > 0,
                GraphData = activeMovementUiService.GetActiveMovementUIDataFromResponse(CurrentActiveView, response, weekStartDate, weekEndDate),
                HourAverageValue = average.HasValue ? ((int)average.Value.TotalHours).ToString() : Constants.AverageDoubleNullCheckerDashString,
                MinuteAverageValue = average.HasValue ? average.Value.Minutes.ToString() : Constants.AverageDoubleNullCheckerDashString,
                ActiveMovementPoints = GetActiveMovementModels(response, weekStartDate, weekEndDate),
            };
            // The window moves back before the main-thread update, so a later call fetches the
            // week before this one even if the insert has not run yet.
            weekEndDate = weekStartDate.AddDays(-1);
            weekStartDate = weekEndDate.AddDays(-6);
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                // On the first load the list holds one week, so index 0 is selected, and since
                // FirstLoadingCompleted is now true, that immediately fetches the week before;
                // later inserts shift every week up by one, so adding 1 keeps the same week shown.
                ListOfWeekData.Insert(0, week);
                var first = !FirstLoadingCompleted;
                FirstLoadingCompleted = true;
                // The latest week is shown first; an earlier week stands before the one shown.
                SelectedWeekIndex = first ? ListOfWeekData.Count - 1 : SelectedWeekIndex + 1;
            });
        }

        /// <summary>
        /// A day's total for each day of the period, the latest first; a day without a value has no data.
        /// </summary>
        protected List<ActiveMovementModel> GetActiveMovementModels(LinqIIActiveMovementResponse response, DateTime startDate, DateTime endDate)
        {
            var days = new List<ActiveMovementModel>();
            // Walks from endDate back to startDate inclusive, so a week gives seven entries with
            // the newest first; a day with no matching ActivityData key, or a null response, gets
            // a null ActivityTimeSpan.
            for (var date = endDate.Date; date >= startDate.Date; date = date.AddDays(-1))
            {
                var value = response?.ActivityData?.FirstOrDefault(day => day.Key.Date == date)?.Value;
                days.Add(new ActiveMovementModel { Date = date, ActivityTimeSpan = value });
            }

            return days;
        }
    }
}
