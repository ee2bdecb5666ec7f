/*
 * Drives the physical activity page: it holds the display strings, visibility flags and chart
 * bounds and labels for the day, week and month views, and rebuilds them from the activity data
 * returned by the CareLink gateway. The constructor fills every value with the empty-value
 * placeholder, selects the week view and sets default chart bounds. OnPageNavigated first checks
 * onboarding, then fetches the data; SetActivityData fills the week, then the day and then the
 * month, and recomputes the no-data flag and the y-axis sizing text. Each displayed time string is
 * built by an update method from separate hours and minutes parts, so those parts and the matching
 * HasHours flag must be set before that method runs. The gateway is cached in a static field
 * shared by all instances and can be replaced through SetCareLinkGateways.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Microsoft.Maui.Controls;
using Serilog;
using static Pelvitix.PellaRel.Application.Core.Localization.TranslateExtensionForViewModel;
using ILogger = Serilog.ILogger;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PhysicalActivity
{
    /// <summary>
    /// This ViewModel supports the PhysicalActivity Main Page
    /// </summary>
    public class PhysicalActivityMainPageViewModel : ViewModelBase
    {
        #region private properties

        /// <summary>
        /// Week chart state; SetGraphBounds gives it defaults, and SetWeekActivityData replaces the
        /// bounds, y labels and plot points only when the past seven days contain entries.
        /// </summary>
        private ChartBounds _weekActivityGraphBounds;
        private List<string> _weekXAxisMinors;
        private List<string> _weekYAxisMinors;
        private List<GraphPointData> _weekActivityGraphPlotData;
        /// <summary>
        /// Month chart state; it follows the same pattern as the week chart but uses a 29-day
        /// window and is refreshed by SetMonthActivityData.
        /// </summary>
        private ChartBounds _monthActivityGraphBounds;
        private List<string> _monthXAxisMinors;
        private List<string> _monthYAxisMinors;
        private List<GraphPointData> _monthActivityGraphPlotData;
        /// <summary>
        /// Only one of the three view flags is true at a time; the Show*View methods set all three
        /// together.
        /// </summary>
        private bool _dayViewVisible;
        private bool _weekViewVisible;
        private bool _monthViewVisible;
        private bool _noDataVisible;
        private bool _isScrollViewGridVisible;
        /// <summary>
        /// Bound display strings, each rebuilt from its hours and minutes parts by the matching
        /// update method.
        /// </summary>
        private string _dayViewHoursMinutes;
        private string _weekViewHoursMinutes;
        private string _monthViewHoursMinutes;
        /// <summary>
        /// Hours and minutes parts of each view's text. They start as the common empty value and
        /// keep it when data is missing or out of range; UpdateNoDataVisibility detects that by
        /// comparing the minutes part.
        /// </summary>
        private string _dayViewHoursTemp;
        private string _dayViewMinutesTemp;
        private string _weekViewHoursTemp;
        private string _weekViewMinutesTemp;
        private string _monthViewHoursTemp;
        private string _monthViewMinutesTemp;
        /// <summary>
        /// Hours and minutes parts of the signed day-to-day difference, joined by
        /// update_AdditionalTime.
        /// </summary>
        private string _additionalTimeHoursMinutes;
        private string _additionalTimeHoursTemp;
        private string _additionalTimeMinutesTemp;
        private bool _additionalTimeVisible;
        /// <summary>
        /// Grid row height, set to a quarter of the chart top by the graph builders, for example a
        /// top of 4 gives 1.
        /// </summary>
        private float _monthActivityGridHeight;
        private float _weekActivityGridHeight;
        private string _DailyChangeDescription;
        private bool _DailyChangeInvalid;
        /// <summary>
        /// When false, the matching update method shows only the minutes part and leaves out the
        /// hours part.
        /// </summary>
        private bool _DayViewHasHours;
        private bool _WeekViewHasHours;
        private bool _MonthViewHasHours;
        private bool _AdditionalTimeHasHours;
        /// <summary>
        /// Set only by SetWeekActivityData when the week average is present and non-negative;
        /// SetActivityData reads it to decide whether day data is applied, so the week must be
        /// processed before the day.
        /// </summary>
        private bool _hasWeekValues;
        private const float DefaultGraphTop = 2f;
        /// <summary>
        /// Latest averages taken from the response; each is read only inside the method that sets
        /// it.
        /// </summary>
        private TimeSpan _daySelectedValue;
        private TimeSpan _weekSelectedValue;
        private TimeSpan _monthSelectedValue;
        private TimeSpan DaySelectedValue
        {
            get => _daySelectedValue;
            set => _daySelectedValue = value;
        }
        private TimeSpan WeekSelectedValue
        {
            get => _weekSelectedValue;
            set => _weekSelectedValue = value;
        }
        private TimeSpan MonthSelectedValue
        {
            get => _monthSelectedValue;
            set => _monthSelectedValue = value;
        }
        /// <summary>
        /// Signed day-to-day change, kept only when it lies within plus or minus 24 hours.
        /// </summary>
        private TimeSpan _DailyChange;

        /// <summary>
        /// Stays None until a failed fetch stores the popup chosen by HandleGenericError;
        /// GetPopupNamesSelectedWithError exposes it.
        /// </summary>
        private Services.PopUpService.PopUpNames _popupNamesSelectedWithError;
        /// <summary>
        /// Static, so one gateway is shared by every instance of this view model; careLinkGateways
        /// resolves it lazily.
        /// </summary>
        private static ICareLinkGateways _careLinkGateWays;

        /// <summary>
        /// Checks if Scroll View grid is visible
        /// </summary>
        public bool IsScrollViewGridVisible
        {
            get => _isScrollViewGridVisible;
            set => SetProperty(ref _isScrollViewGridVisible, value);
        }

        /// <summary>
        /// Hours and minutes data of day activity
        /// </summary>
        public string DayViewHoursMinutes
        {
            get => _dayViewHoursMinutes;
            set => SetProperty(ref _dayViewHoursMinutes, value);
        }
        /// <summary>
        /// Extra Time Hours and minutes data 
        /// </summary>
        public string AdditionalTimeHoursMinutes
        {

            get => _additionalTimeHoursMinutes;
            set => SetProperty(ref _additionalTimeHoursMinutes, value);
        }
        /// <summary>
        /// Hours and minutes data of Week activity
        /// </summary>
        public string WeekViewHoursMinutes
        {
            get => _weekViewHoursMinutes;
            set => SetProperty(ref _weekViewHoursMinutes, value);
        }
        /// <summary>
        /// Hours and minutes data of Month activity 
        /// </summary>
        public string MonthViewHoursMinutes
        {
            get => _monthViewHoursMinutes;
            set => SetProperty(ref _monthViewHoursMinutes, value);
        }
        /// <summary>
        /// Checks if additional Time visibility
        /// </summary>
        public bool AdditionalTimeVisible
        {
            get => _additionalTimeVisible;
            set => SetProperty(ref _additionalTimeVisible, value);
        }
        /// <summary>
        /// To get or set no data visible
        /// </summary>
        public bool NoDataVisible
        {
            get => _noDataVisible;
            set
            {
                SetProperty(ref _noDataVisible, value);
            }
        }
        /// <summary>
        /// To get or set day view visible
        /// </summary>
        public bool DayViewVisible
        {
            get => _dayViewVisible;
            set => SetProperty(ref _dayViewVisible, value);
        }
        /// <summary>
        /// To get or set week view visible
        /// </summary>
        public bool WeekViewVisible
        {
            get => _weekViewVisible;
            set => SetProperty(ref _weekViewVisible, value);
        }
        /// <summary>
        /// To get or set month view visible
        /// </summary>
        public bool MonthViewVisible
        {
            get => _monthViewVisible;
            set => SetProperty(ref _monthViewVisible, value);
        }
        /// <summary>
        /// To get or set chart bounds
        /// </summary>
        public ChartBounds WeekActivityGraphBounds
        {
            get => _weekActivityGraphBounds;
            set => SetProperty(ref _weekActivityGraphBounds, value);
        }

        /// <summary>
        /// To get or set x-axis minors list
        /// </summary>
        public List<string> WeekXAxisMinors
        {
            get => _weekXAxisMinors;
            set => SetProperty(ref _weekXAxisMinors, value);
        }

        /// <summary>
        /// To get or set Y-axis minors list
        /// </summary>
        public List<string> WeekYAxisMinors
        {
            get => _weekYAxisMinors;
            set => SetProperty(ref _weekYAxisMinors, value);
        }

        /// <summary>
        /// To get or set weekly activity graph
        /// </summary>
        public List<GraphPointData> WeekActivityGraphPlotData
        {
            get => _weekActivityGraphPlotData;
            set => SetProperty(ref _weekActivityGraphPlotData, value);
        }
        /// <summary>
        /// To get or set month activity graph chart boundary
        /// </summary>
        public ChartBounds MonthActivityGraphBounds
        {
            get => _monthActivityGraphBounds;
            set => SetProperty(ref _monthActivityGraphBounds, value);
        }
        /// <summary>
        /// To get or set month X-axis minors data
        /// </summary>
        public List<string> MonthXAxisMinors
        {
            get => _monthXAxisMinors;
            set => SetProperty(ref _monthXAxisMinors, value);
        }
        /// <summary>
        /// To get or set month Y-axis minors data
        /// </summary>
        public List<string> MonthYAxisMinors
        {
            get => _monthYAxisMinors;
            set => SetProperty(ref _monthYAxisMinors, value);
        }
        /// <summary>
        /// To get or set graph month activity plot data
        /// </summary>
        public List<GraphPointData> MonthActivityGraphPlotData
        {
            get => _monthActivityGraphPlotData;
            set => SetProperty(ref _monthActivityGraphPlotData, value);
        }
        /// <summary>
        /// To get or set height of month activity grid
        /// </summary>
        public float MonthActivityGridHeight
        {
            get => _monthActivityGridHeight;
            set => SetProperty(ref _monthActivityGridHeight, value);
        }
        /// <summary>
        /// To get or set height of week activity grid
        /// </summary>
        public float WeekActivityGridHeight
        {
            get => _weekActivityGridHeight;
            set => SetProperty(ref _weekActivityGridHeight, value);
        }
        /// <summary>
        /// Method to update no data visible
        /// </summary>
        private void UpdateNoDataVisibility()
        {
            NoDataVisible = (DayViewVisible && _dayViewMinutesTemp == AppResources.CommonDateEmptyValue) || (WeekViewVisible && _weekViewMinutesTemp == AppResources.CommonDateEmptyValue) || (MonthViewVisible && _monthViewMinutesTemp == AppResources.CommonDateEmptyValue);
        }
        /// <summary>
        /// To get the popup service name
        /// </summary>
        /// <returns></returns>
        public Services.PopUpService.PopUpNames GetPopupNamesSelectedWithError()
        {
            return _popupNamesSelectedWithError;
        }
        /// <summary>
        /// Day graph command
        /// </summary>
        public ICommand DayCommand
        {
            // Each read of the property creates a new Command bound to ShowDayView.
            get => new Command(ShowDayView);
        }
        /// <summary>
        /// Week graph command
        /// </summary>
        public ICommand WeekCommand
        {
            get => new Command(ShowWeekView);
        }
        /// <summary>
        /// Month graph command
        /// </summary>
        public ICommand MonthCommand
        {
            get => new Command(ShowMonthView);
        }
        /// <summary>
        /// Localized increase, decrease or no-change wording, chosen by SetAdditionalTimeDataValue
        /// from the sign of the difference.
        /// </summary>
        public string DailyChangeDescription
        {
            get => _DailyChangeDescription;
            set => SetProperty(ref _DailyChangeDescription, value);
        }
        public TimeSpan DailyChange
        {
            get => _DailyChange;
            set => SetProperty(ref _DailyChange, value);
        }
        /// <summary>
        /// Set to true when the day average is missing or out of range, or when the difference is
        /// missing or beyond plus or minus 24 hours; SetAdditionalTimeData recomputes it from the
        /// difference alone.
        /// </summary>
        public bool DailyChangeInvalid
        {
            get => _DailyChangeInvalid;
            set => SetProperty(ref _DailyChangeInvalid, value);
        }

        /// <summary>
        /// Starts true; SetDayActivityData clears it for averages under one hour so that only
        /// minutes are shown.
        /// </summary>
        public bool DayViewHasHours
        {
            get => _DayViewHasHours;
            set => SetProperty(ref _DayViewHasHours, value);
        }
        /// <summary>
        /// Set to the month average's Hours component being above zero, so averages under one hour
        /// show minutes only.
        /// </summary>
        public bool MonthViewHasHours
        {
            get => _MonthViewHasHours;
            set => SetProperty(ref _MonthViewHasHours, value);
        }
        public bool WeekViewHasHours
        {
            get => _WeekViewHasHours;
            set => SetProperty(ref _WeekViewHasHours, value);
        }
        /// <summary>
        /// False when the absolute difference is below one whole hour, which gives a
        /// minutes-and-seconds display.
        /// </summary>
        public bool AdditionalTimeHasHours
        {
            get => _AdditionalTimeHasHours;
            set => SetProperty(ref _AdditionalTimeHasHours, value);
        }
        private string _yAxisText;

        /// <summary>
        /// Holds the longest label among the week and month y-axis labels; ties go to the month
        /// label.
        /// </summary>
        [DefaultValue("")]
        public string YAxisText
        {
            get
            {
                return _yAxisText;
            }
            set
            {
                SetProperty(ref _yAxisText, value);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fills every display value with placeholders so the page has content before the data
        /// fetch finishes in OnPageNavigated.
        /// </summary>
        public PhysicalActivityMainPageViewModel()
        {
            _isScrollViewGridVisible = true;
            _popupNamesSelectedWithError = Services.PopUpService.PopUpNames.None;
            _dayViewHoursMinutes = string.Empty;
            _additionalTimeHoursMinutes = string.Empty;
            // Starts the page-load timer, which PageLoadStopTimerAndCalculate stops once the fetch
            // in OnPageNavigated has completed.
            PageLoadStartTimer();
            _monthXAxisMinors = new List<string> { };
            // The week view is the initial selection. The placeholder parts are assigned only
            // after this call, so NoDataVisible is set directly further down.
            ShowWeekView();
            // With every HasHours flag true, each update method joins the hours placeholder and
            // the minutes placeholder with a single space.
            DayViewHasHours = true;
            WeekViewHasHours = true;
            MonthViewHasHours = true;
            AdditionalTimeHasHours = true;
            DailyChangeInvalid = false;
            // Stays true until SetActivityData finishes or the fetch fails in
            // getPatientActivityData.
            IsBusy = true;
            _dayViewHoursTemp = AppResources.CommonDateEmptyValue;
            _dayViewMinutesTemp = AppResources.CommonDateEmptyValue;
            _weekViewHoursTemp = AppResources.CommonDateEmptyValue;
            _weekViewMinutesTemp = AppResources.CommonDateEmptyValue;
            _monthViewHoursTemp = AppResources.CommonDateEmptyValue;
            _monthViewMinutesTemp = AppResources.CommonDateEmptyValue;
            // These must run after the placeholder parts are assigned above, because they read
            // those fields.
            update_DayHoursMinute();
            update_WeekHoursMinute();
            update_MonthHoursMinute();
            NoDataVisible = true;
            _additionalTimeMinutesTemp = AppResources.CommonDateEmptyValue;
            _additionalTimeVisible = false;
            update_AdditionalTime();
            // Sets default week and month bounds and labels; graph data from the fetch replaces
            // them later.
            SetGraphBounds();
        }
        /// <summary>
        /// Shows the day view
        /// </summary>
        private void ShowDayView()
        {
            IsScrollViewGridVisible = false;
            DayViewVisible = true;
            WeekViewVisible = false;
            MonthViewVisible = false;
            UpdateNoDataVisibility();
            IsScrollViewGridVisible = true;
        }
        /// <summary>
        /// Shows the week view
        /// </summary>
        private void ShowWeekView()
        {
            IsScrollViewGridVisible = false;
            DayViewVisible = false;
            WeekViewVisible = true;
            MonthViewVisible = false;
            UpdateNoDataVisibility();
            IsScrollViewGridVisible = true;
        }
        /// <summary>
        /// Shows the month view
        /// </summary>
        private void ShowMonthView()
        {
            IsScrollViewGridVisible = false;
            DayViewVisible = false;
            WeekViewVisible = false;
            MonthViewVisible = true;
            UpdateNoDataVisibility();
            IsScrollViewGridVisible = true;
        }
        /// <summary>
        /// Method to navigate to the onboarding page while the onboarding is pending.
        /// </summary>
        private void navigateToOnboardingIfPending()
        {
            IOnboardingStatusProvider _onboardingStatusProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
            OnboardingStatus oStatus = OnboardingStatus.NotStarted;
            if (_onboardingStatusProvider is not null)
            {
                oStatus = _onboardingStatusProvider.GetOnboardingStatus(OnboardingWorkflow.PhysicalActivity);
            }
            if (v_OnBoardingDisplayStatus != default || oStatus != OnboardingStatus.NotStarted) { return; }
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                // The navigation task is not awaited, so OnPageNavigated goes on to fetch data
                // even while onboarding opens.
                v_NavigationService.NavigateToAsync<PhysicalActivityOnBoardingViewModel>(null, false, true);
            });
        }
        /// <summary>
        /// initalise graph bound value for all graphs.
        /// </summary>

        private void SetGraphBounds()
        {
            WeekXAxisMinors = GetWeekXAxisMinors();
            WeekActivityGraphBounds = new ChartBounds { Top = 2, Bottom = 0, Left = 0, Right = 8 };
            var weekAxisValues = new List<string> {
                GenerateYAxisLabel(WeekActivityGraphBounds.Bottom),
                GenerateYAxisLabel(1),
                GenerateYAxisLabel(WeekActivityGraphBounds.Top)
            };
            WeekYAxisMinors = weekAxisValues;
            WeekActivityGraphPlotData = new List<GraphPointData>();
            WeekActivityGridHeight = 0.5f;
            MonthXAxisMinors = GetMonthXAxisMinors();
            MonthActivityGraphBounds = new ChartBounds { Top = 2, Bottom = 0, Left = 0, Right = 8 };
            var monthAxisValues = new List<string>
            {
                GenerateYAxisLabel(MonthActivityGraphBounds.Bottom),
                GenerateYAxisLabel(1),
                GenerateYAxisLabel(MonthActivityGraphBounds.Top),

            };
            MonthYAxisMinors = monthAxisValues;
            MonthActivityGraphPlotData = new List<GraphPointData>();
            MonthActivityGridHeight = 0.5f;
            // Picks the longest week label and the longest month label, then keeps the week one
            // only when it is strictly longer. Each list always holds three labels here, so First
            // does not run on an empty list.
            YAxisText = WeekYAxisMinors.OrderByDescending(x => x.Length).First().Length > MonthYAxisMinors.OrderByDescending(x => x.Length).First().Length
                        ? WeekYAxisMinors.OrderByDescending(x => x.Length).First() : MonthYAxisMinors.OrderByDescending(x => x.Length).First();
        }
        /// <summary>
        /// property to get Log
        /// </summary>
        private static ILogger Log => Serilog.Log.Logger.ForContext("PhysicalActivityMainPageViewModel", "", false);

        /// <summary>
        ///  To get the patient actiity data.
        /// </summary>
        private async Task getPatientActivityData()
        {
            ApiResult<ActivityDataResponse> response =
                await careLinkGateways().GetActivityData(v_ApplicationService.GetProviderIdentity(DeviceCommunicationId));
            if (response.Status == ApiCallStatus.Success)
            {
                SetActivityData(response);
            }
            else
            {
                IsBusy = false;
                _popupNamesSelectedWithError = v_ApplicationService.HandleGenericError(response);
            }
        }
        /// <summary>
        /// Method to get CareLink gateway
        /// </summary>
        /// <returns></returns>
        private static ICareLinkGateways careLinkGateways()
        {
            if (_careLinkGateWays is null)
                _careLinkGateWays = ViewModelLocator.Resolve<ICareLinkGateways>();
            return _careLinkGateWays;
        }
        /// <summary>
        /// Method to set CareLink gateway 
        /// </summary>
        /// <param name="careLinkGateways"></param>
        public static void SetCareLinkGateways(ICareLinkGateways careLinkGateways)
        {
            _careLinkGateWays = careLinkGateways;
        }
        /// <summary>
        /// Method to load the activity data and track page load view
        /// </summary>
        internal override async void OnPageNavigated()
        {
            base.OnPageNavigated();
            navigateToOnboardingIfPending();
            await getPatientActivityData();
            PageLoadStopTimerAndCalculate();
        }
        /// <summary>
        /// Method to handle failure if platform check is busy 
        /// </summary>
        /// <param name="appNotification"></param>
        /// <param name="action"></param>
        /// <param name="excludedPlatformCheckList"></param>
        /// <param name="isResume"></param>
        protected override void HandleFailedPlatformStatusList(AppNotification appNotification, Action<Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.PlatformCheckStatus> action, List<Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.PlatformCheckStatus> excludedPlatformCheckList,bool isResume=false)
        {
            if (IsBusy && isResume)
            {
                return;
            }
            base.HandleFailedPlatformStatusList(appNotification, action, excludedPlatformCheckList, isResume);
        }
        /// <summary>
        /// Method to parse patient Data result 
        /// </summary>
        /// <param name="patientDataResult"></param>
        private void SetActivityData(ApiResult<ActivityDataResponse> patientDataResult)
        {
            var data = patientDataResult.ResultData;

            if (data.MostRecentWeekData is not null)
            {
                SetWeekActivityData(data.MostRecentWeekData);
            }
            if (data.MostRecentDayData is not null && _hasWeekValues)
            {
                SetDayActivityData(data.MostRecentDayData);
            }
            if (data.MostRecentMonthData is not null)
            {
                SetMonthActivityData(data.MostRecentMonthData);
            }
            // Loading ends here, and the no-data flag and y-axis sizing text are recomputed from
            // the new labels.
            IsBusy = false;
            UpdateNoDataVisibility();
            YAxisText = WeekYAxisMinors.OrderByDescending(x => x.Length).First().Length > MonthYAxisMinors.OrderByDescending(x => x.Length).First().Length
                        ? WeekYAxisMinors.OrderByDescending(x => x.Length).First() : MonthYAxisMinors.OrderByDescending(x => x.Length).First();
        }
        /// <summary>
        /// Method to set day activity data for all day
        /// </summary>
        /// <param name="dayActivityData"></param>
        private void SetDayActivityData(DayActivityData dayActivityData)
        {
            // When invalid, the day parts keep their placeholder values and the day text is not
            // rebuilt.
            if (dayActivityData.AverageActivity is null || dayActivityData.AverageActivity.Value.Ticks < 0 || !(dayActivityData.AverageActivity.Value.TotalHours <= 24))
            {
                DailyChangeInvalid = true;
            }
            else
            {
                DaySelectedValue = dayActivityData.AverageActivity.Value;
                var oneHour = new TimeSpan(1, 0, 0);
                if (DaySelectedValue < oneHour)
                {
                    // Example: 0:45:00 gives "45" and 0:00:40 gives "0:40" via GetViewTime.
                    _dayViewMinutesTemp = GetViewTime(DaySelectedValue);
                    DayViewHasHours = false;
                }
                else
                {
                    // "%h" yields the Hours component without a leading zero, for example 1:05:00
                    // gives "1"; the trim turns a component of 0 into an empty string.
                    _dayViewHoursTemp = DaySelectedValue.ToString("%h", CultureInfo.InvariantCulture).TrimStart(new Char[] { '0' });
                    // Exactly 24 hours has Days 1 and Hours 0, so the hours part is taken from
                    // TotalHours instead, which gives "24".
                    if (DaySelectedValue.Days == 1 && DaySelectedValue.Hours == 0 && DaySelectedValue.Minutes == 0)
                    {
                        _dayViewHoursTemp = DaySelectedValue.TotalHours.ToString().TrimStart(new Char[] { '0' });
                    }
                    // "%m" is the minutes component, for example 1:05:00 gives "5" and 24:00:00
                    // gives "0".
                    _dayViewMinutesTemp = DaySelectedValue.ToString("%m", CultureInfo.InvariantCulture);
                }
                update_DayHoursMinute();
            }
            SetAdditionalTimeData(dayActivityData);
        }
        /// <summary>
        /// Method to set additional time for day activty
        /// </summary>
        /// <param name="dayActivityData"></param>
        private void SetAdditionalTimeData(DayActivityData dayActivityData)
        {
            if (dayActivityData.ActivityDifference is null)
            {
                DailyChangeInvalid = true;
                AdditionalTimeVisible = false;
                return;
            }
            DailyChangeInvalid = dayActivityData.ActivityDifference.Value.TotalHours > 24 || dayActivityData.ActivityDifference.Value.TotalHours < -24;
            var oneHour = new TimeSpan(1, 0, 0);
            if (DailyChangeInvalid)
            {
                return;
            }
            AdditionalTimeVisible = true;
            DailyChange = dayActivityData.ActivityDifference.Value;
            // oneHour.Hours is 1, so this is true only when the absolute total is below one whole
            // hour, for example -0:25:30.
            if ((int)Math.Abs(DailyChange.TotalHours) < oneHour.Hours)
            {
                AdditionalTimeHasHours = false;
                // Custom TimeSpan formats omit the sign, so the sign is added in front: -0:25:30
                // becomes the hyphen followed by "25:30", and 0:05:00 becomes the plus symbol
                // followed by "5:00".
                _additionalTimeMinutesTemp = DailyChange.TotalMinutes < 0 ? AppResources.CommonHyphen + DailyChange.ToString(@"m\:ss", CultureInfo.InvariantCulture) : AppResources.CommonPlusSymbol + DailyChange.ToString(@"m\:ss", CultureInfo.InvariantCulture);
                SetAdditionalTimeDataValue(DailyChange.TotalMinutes);
            }
            else
            {
                AdditionalTimeHasHours = true;
                // Example: -1:30:00 becomes the hyphen followed by "1", with the minutes part
                // "30"; the description comes from TotalHours.
                _additionalTimeHoursTemp = DailyChange.TotalMinutes < 0 ? AppResources.CommonHyphen + DailyChange.ToString("%h", CultureInfo.InvariantCulture).TrimStart(new Char[] { '0' }) : AppResources.CommonPlusSymbol + DailyChange.ToString("%h", CultureInfo.InvariantCulture).TrimStart(new Char[] { '0' });
                _additionalTimeMinutesTemp = DailyChange.ToString("%m", CultureInfo.InvariantCulture);
                SetAdditionalTimeDataValue(DailyChange.TotalHours);
            }
            update_AdditionalTime();
        }
        /// <summary>
        /// Method to get additional time description 
        /// </summary>
        /// <param name="value"></param>
        private void SetAdditionalTimeDataValue(double value)
        {
            if (value == 0)
            {
                DailyChangeDescription = Localize(AppResources.PhysicalActivity_DailyChangeStatus_NoChange);
            }
            else if (value > 0)
            {
                DailyChangeDescription = Localize(AppResources.PhysicalActivity_DailyChangeStatus_Increase);
            }
            else
            {
                DailyChangeDescription = Localize(AppResources.PhysicalActivity_DailyChangeStatus_Decrease);
            }
        }
        /// <summary>
        /// Method to set week activity data for the last 7 days
        /// </summary>
        /// <param name="weekActivityData"></param>
        private void SetWeekActivityData(AggregateActivityData weekActivityData)
        {
            if (weekActivityData.AverageActivity != null && weekActivityData.AverageActivity.Value.Ticks >= 0)
            {
                // The window starts at local midnight seven days before today, and entries dated
                // today also count.
                var fromDate = DateTime.Now.Date.AddDays(-7);
                _hasWeekValues = HasValues(weekActivityData, fromDate);
                WeekSelectedValue = weekActivityData.AverageActivity.Value;
                // An average over 24 hours or no recent entries leaves the placeholders in place,
                // which makes the no-data flag true while the week view is selected.
                if (WeekSelectedValue.TotalHours > 24 || WeekSelectedValue.TotalHours < 0 || !_hasWeekValues)
                {
                    _weekViewHoursTemp = AppResources.CommonDateEmptyValue;
                    _weekViewMinutesTemp = AppResources.CommonDateEmptyValue;
                }
                else
                {
                    _weekViewHoursTemp = WeekSelectedValue.ToString("%h", CultureInfo.InvariantCulture).TrimStart(new Char[] { '0' });
                    // For averages under one hour the hours part is an empty string after the
                    // trim, and this flag keeps it out of the text.
                    WeekViewHasHours = WeekSelectedValue.Hours > 0;
                    _weekViewMinutesTemp = GetViewTime(WeekSelectedValue);
                }

                update_WeekHoursMinute();
            }
            // The x labels are regenerated even when the average is missing, so the dates stay
            // current.
            WeekXAxisMinors = GetWeekXAxisMinors();
            if (_hasWeekValues)
            {
                var value = SetWeekGraphData(weekActivityData);
                WeekActivityGraphBounds = value.GraphBounds;
                WeekYAxisMinors = value.YAxisMinors;
                WeekActivityGraphPlotData = value.FirstGraphPlotData;
            }
        }
        /// <summary>
        /// Get view time for hours and minutes
        /// </summary>
        /// <param name="inputValue"></param>
        private string GetViewTime(TimeSpan inputValue)
        {
            string format = (int)inputValue.TotalMinutes > 0 ? "%m" : @"m\:ss";
            return inputValue.ToString(format, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Check if the period since the given date has values
        /// </summary>
        /// <param name="weekActivityData"></param>
        /// <param name="fromDate"></param>
        private bool HasValues(AggregateActivityData weekActivityData, DateTime fromDate)
        {
            var hasValues = false;

            if (weekActivityData.ActivityData != null)
            {
                hasValues = GetActivityData(weekActivityData.ActivityData).Any(x => x.Date >= fromDate);
            }

            return hasValues;
        }
        /// <summary>
        /// Set data for month activity 
        /// </summary>
        /// <param name="monthActivityData"></param>
        private void SetMonthActivityData(AggregateActivityData monthActivityData)
        {
            bool hasValues = false;
            if (monthActivityData.AverageActivity is not null && monthActivityData.AverageActivity.Value.Ticks >= 0)
            {
                var fromDate = DateTime.Now.Date.AddDays(-29);
                hasValues = HasValues(monthActivityData, fromDate);
                MonthSelectedValue = monthActivityData.AverageActivity.Value;
                if (MonthSelectedValue.TotalHours > 24 || MonthSelectedValue.TotalHours < 0 || !hasValues)
                {
                    _monthViewHoursTemp = AppResources.CommonDateEmptyValue;
                    _monthViewMinutesTemp = AppResources.CommonDateEmptyValue;
                }
                else
                {
                    _monthViewHoursTemp = MonthSelectedValue.ToString("%h", CultureInfo.InvariantCulture).TrimStart(new Char[] { '0' });
                    MonthViewHasHours = MonthSelectedValue.Hours > 0;
                    _monthViewMinutesTemp = GetViewTime(MonthSelectedValue);
                }
                update_MonthHoursMinute();
            }
            MonthXAxisMinors = GetMonthXAxisMinors();
            if (hasValues)
            {
                var value = SetMonthGraphData(monthActivityData);
                MonthActivityGraphBounds = value.GraphBounds;
                MonthYAxisMinors = value.YAxisMinors;
                MonthActivityGraphPlotData = value.FirstGraphPlotData;
            }
        }
        /// <summary>
        /// To get formated activity data
        /// </summary>
        /// <param name="activityData"></param>
        private List<ActivityEntry> GetActivityData(IEnumerable<KeyValuePair<DateTime, TimeSpan?>> activityData)
        {
            return (from x in activityData
                    orderby x.Key
                    select new ActivityEntry
                    {
                        Date = x.Key,
                        Amount = x.Value != null && x.Value.Value.TotalHours <= 24 && x.Value.Value.TotalHours >= 0
                            ? (float)x.Value.Value.TotalHours
                            : -1,
                    }).ToList();
        }
        /// <summary>
        /// To set Graph data for week activity chart 
        /// </summary>
        /// <param name="weekActivityData"></param>
        private ChartData SetWeekGraphData(AggregateActivityData weekActivityData)
        {
            var chartData = new ChartData();

            float graphActivityMax;
            float graphActivityMin = 0;
            int index = 0;
            var activity = GetActivityData(weekActivityData.ActivityData);

            chartData.GraphBounds.Bottom = 0;
            chartData.GraphBounds.Top = 2;
            chartData.GraphBounds.Left = 0;
            chartData.GraphBounds.Right = 7;

            var resultValues = new List<float>();

            // The index advances for every entry, so for example an invalid second entry puts the
            // third value at x = 3.
            foreach (var value in activity.Select(activity => activity.Amount))
            {
                index++;
                if (value >= 0)
                {
                    chartData.FirstGraphPlotData.Add(new GraphPointData(index, value, null));
                    resultValues.Add(value);
                }
            }

            if (resultValues.Any())
            {
                // The peak is rounded to the nearest whole number (a midpoint goes to the even
                // value), reduced to an even number and raised by 2: 3.4 gives 3 - 1 + 2 = 4, and
                // 4.0 gives 6. Without values the top stays 2.
                graphActivityMax = (float)Math.Round(resultValues.Max(), 0);
                var remainder = graphActivityMax % 2;
                graphActivityMax = graphActivityMax - remainder + 2;
            }
            else
            {
                graphActivityMax = 2;
            }

            if (graphActivityMin < 0)
            {
                graphActivityMin = 0;
            }

            chartData.GraphBounds.Top = graphActivityMax;
            chartData.GraphBounds.Bottom = graphActivityMin;
            // This also updates the bound week grid height directly, for example a top of 4 gives
            // rows of 1.
            WeekActivityGridHeight = chartData.GraphBounds.Top / 4;
            // With a bottom of 0 the middle label sits at half the top, for example 2 hours for a
            // top of 4.
            chartData.AverageValue = (graphActivityMax - graphActivityMin) / 2;
            chartData.YAxisMinors.Add(GenerateYAxisLabel(chartData.GraphBounds.Bottom));
            chartData.YAxisMinors.Add(GenerateYAxisLabel(chartData.AverageValue));
            chartData.YAxisMinors.Add(GenerateYAxisLabel(chartData.GraphBounds.Top));

            return chartData;
        }
        /// <summary>
        /// To get Graph data for month activity chart 
        /// </summary>
        /// <param name="monthActivityData"></param>
        private ChartData SetMonthGraphData(AggregateActivityData monthActivityData)
        {
            var chartData = new ChartData();

            float graphActivityMax;
            float graphActivityMin = 0;
            var activity = GetActivityData(monthActivityData.ActivityData);

            chartData.GraphBounds.Bottom = 0;
            chartData.GraphBounds.Top = 0;
            chartData.GraphBounds.Left = 0;
            chartData.GraphBounds.Right = 5;

            var resultValues = new List<float>();
            var index = 0;

            foreach (var value in activity.Select(activity => activity.Amount))
            {
                index++;
                if (value >= 0)
                {
                    chartData.FirstGraphPlotData.Add(new GraphPointData(index, value, null));
                    resultValues.Add(value);
                }
            }

            if (resultValues.Any())
            {
                graphActivityMax = (float)Math.Round(resultValues.Max(), 0);
                float remainder = graphActivityMax % 2;
                graphActivityMax = graphActivityMax - remainder + 2;
            }
            else
            {
                graphActivityMax = 2;
            }

            if (graphActivityMin < 0)
            {
                graphActivityMin = 0;
            }

            chartData.GraphBounds.Top = graphActivityMax;
            chartData.GraphBounds.Bottom = graphActivityMin;
            MonthActivityGridHeight = chartData.GraphBounds.Top / 4;
            chartData.AverageValue = (graphActivityMax - graphActivityMin) / 2;
            chartData.YAxisMinors.Add(GenerateYAxisLabel(chartData.GraphBounds.Bottom));
            chartData.YAxisMinors.Add(GenerateYAxisLabel(chartData.AverageValue));
            chartData.YAxisMinors.Add(GenerateYAxisLabel(chartData.GraphBounds.Top));

            return chartData;
        }

        /// <summary>
        /// To build the y-axis label for the given hours
        /// </summary>
        /// <param name="hours"></param>
        private string GenerateYAxisLabel(float hours)
        {
            string result = Localize(AppResources.PhysicalActivity_HoursLabel);
            float totalMinutes = hours * 60;
            var value = (int)(totalMinutes / 60d);
            var minute = (int)Math.Round(totalMinutes % 60d);
            var timeHours = value.ToString();
            if (minute > 0)
            {
                timeHours += AppResources.CommonHourRangeLabel + minute.ToString();
            }
            timeHours += " " + result;

            return timeHours;
        }

        /// <summary>
        /// Generate Week Axis Label
        /// </summary>
        /// <returns></returns>
        private List<string> GetWeekXAxisMinors()
        {
            var prevDate = DateTime.Now.Date.AddDays(-7);
            var dates = new List<string>();
            for (int i = 0; i <= 6; i++)
            {
                dates.Add(prevDate.ToString(Localize(AppResources.ActivityDateFormat), ApplyCultureInfo()));
                prevDate = prevDate.AddDays(1);
            }

            return dates;
        }

        /// <summary>
        /// Generate month Axis Label
        /// </summary>
        /// <returns></returns>
        private List<string> GetMonthXAxisMinors()
        {

            var prevDate = DateTime.Now.Date.AddDays(-29);
            var dates = new List<string>();
            for (int i = 0; i <= 4; i++)
            {
                dates.Add(prevDate.ToString(Localize(AppResources.ActivityDateFormat), ApplyCultureInfo()));
                prevDate = prevDate.AddDays(7);
            }
            return dates;
        }
        /// <summary>
        /// To update the day hour and minute data 
        /// </summary>
        private void update_DayHoursMinute()
        {
            DayViewHoursMinutes = DayViewHasHours ?
                                _dayViewHoursTemp + AppResources.CommonSingleSpace + _dayViewMinutesTemp : _dayViewMinutesTemp;
        }
        /// <summary>
        /// To update the Additional hour and minute data 
        /// </summary>
        private void update_AdditionalTime()
        {
            AdditionalTimeHoursMinutes = AdditionalTimeHasHours ?
                                _additionalTimeHoursTemp + AppResources.CommonSingleSpace + _additionalTimeMinutesTemp :
                                _additionalTimeMinutesTemp;
        }
        /// <summary>
        /// To update the week hour and minute data 
        /// </summary>
        private void update_WeekHoursMinute()
        {
            WeekViewHoursMinutes = WeekViewHasHours ?
                                _weekViewHoursTemp + AppResources.CommonSingleSpace + _weekViewMinutesTemp : _weekViewMinutesTemp;
        }
        /// <summary>
        /// To update the month hour and minute data 
        /// </summary>
        private void update_MonthHoursMinute()
        {
            MonthViewHoursMinutes = MonthViewHasHours ?
                                _monthViewHoursTemp + AppResources.CommonSingleSpace + _monthViewMinutesTemp : _monthViewMinutesTemp;

        }
        #endregion
        /// <summary>
        /// One dated activity amount in hours, with -1 marking a missing or out-of-range value.
        /// </summary>
        public class ActivityEntry
        {
            private DateTime _date;
            public DateTime Date
            {
                get
                {
                    return _date;
                }
                set
                {
                    _date = value;
                }
            }
            private float _amount;

            public float Amount
            {
                get
                {
                    return _amount;
                }
                set
                {
                    _amount = value;
                }
            }
        }
    }
}
