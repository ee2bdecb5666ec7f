using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using System.Reactive.Linq;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using LorbeVexPlugin;
using Microsoft.Maui.Controls;
using System.Linq;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    /// <summary>
    /// My Vitals main page view model.
    /// </summary>
    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        private static bool _isRecordingPageRestored = false;
        private static bool _loadedFor14Month = false;
        private readonly MyVitalsSettings _MyVitalsSettings;
        private readonly string separator;
        /// <summary>
        /// Is day view visible
        /// </summary>
        private bool _isDayViewVisible;

        /// <summary>
        /// Is week view visible
        /// </summary>
        private bool _isWeekViewVisible;

        /// <summary>
        /// Is month view visible
        /// </summary>
        private bool _isMonthViewVisible;

        /// <summary>
        /// HeartRate Graph Title
        /// </summary>
        private string _heartRateGraphTitle;

        ///<summary>
        ///Next button enable/disable status
        ///</summary>
        private bool _isNextButtonEnable;

        ///<summary>
        ///Weight Variance since yesterday statistical flag
        ///</summary>
        private StatisticalFlag _weightVarianceSinceYesterdayStatus;
        ///<summary>
        ///Weight Variance since last week statistical flag
        ///</summary>
        private StatisticalFlag _weightVarianceSinceLastWeekStatus;

        private bool _isGridVisible;
        private const int MonthCount = 10;
        private readonly Dictionary<string, List<int>> sameDateDictionary;
        private readonly IDisposable _disposeObserverBloodPressure;
        private readonly IDisposable _disposeObserverWeight;
        private bool _isUpdatingFromNotification = false;
        /// <summary>
        /// Data access class for Weight Measurement Data
        /// </summary>
        private readonly IWeightMeasurementDataService _weightMeasurementDataService;

        /// <summary>
        /// Data access class for Blood Pressure Measurement Data
        /// </summary>
        private readonly IBloodPressureMeasurementDataService _bloodPressureMeasurementDataService;

        /// <summary>
        /// Data access class for Symptom Journal Data
        /// </summary>
        private readonly ISymptomJournalDataService _symptomJournalDataService;

        private string _currentDateText;

        /// <summary>
        /// MyVital Weight
        /// </summary>
        private string _myVitalsWeight;

        private string _myVitalsBloodPressure;
        private string _myVitalsBloodPressureUnit;
        private string _myVitalsHeartRate;
        private string _myVitalsHeartRateUnit;

        /// <summary>
        /// MyVital WeightUnit class
        /// </summary>
        private string _myVitalsWeightUnit;

        /// <summary>
        /// MyVital Weight record date
        /// </summary>
        private DateTime _myVitalsWeightRecordDate;

        /// <summary>
        /// MyVital weight Variance Since Yesterday
        /// </summary>
        private string _weightVarianceSinceYesterday;

        /// <summary>
        /// MyVital weight Variance Since Last Week
        /// </summary>
        private string _weightVarianceSinceLastWeek;

        private string _lastRecordedDateText;

        /// <summary>
        /// Weight Measurement Data List
        /// </summary>
        private List<WeightMeasurementDataWithVariance> _weightMeasurementDataList;

        /// <summary>
        /// Blood Pressure Measurement Data List
        /// </summary>
        private List<BloodPressureMeasurementData> _bloodPressureMeasurementDataList;
        /// <summary>
        /// Current Date
        /// </summary>
        private DateTime _currentDate;

        /// <summary>
        /// Current Calendar view Date
        /// </summary>
        private DateTime _currentCalendarViewDate;
        /// <summary>
        /// Graph Title
        /// </summary>
        private string _graphTitle;

        /// <summary>
        /// Month
        /// </summary>
        private string _monthDescription;

        /// <summary>
        /// Is This Week?
        /// </summary>
        private bool _isThisWeek;

        /// <summary>
        /// tells if the my vitals screen is loaded first time or not
        /// </summary>
        private bool _isFirstLoad;
        private bool _isWeightGraphVisible;
        private bool _isSkinTemperatureMonthGridVisible;
        private bool _isSpO2MonthGridVisible;
        private bool _isSleepSummaryMonthGridVisible;
        private bool _isDataLoading;
        #region Day/Week/Month Graph View properties

        private ChartBounds _dayGraphDataRange;

        /// <summary>
        /// MyVitals  Day Graph's XAxisLabels collection
        /// </summary>
        private List<string> _dayGraphXAxisLabels;

        /// <summary>
        /// MyVitals  Day Graph's XAxisGridLines collection
        /// </summary>
        private List<string> _dayGraphXAxisGridLines;

        /// <summary>
        /// MyVitals  Day Graph's bar data collection
        /// </summary>
        private List<GraphPointData> _dayGraphBarDataCollection;

        /// <summary>
        /// MyVitals  Day Graph's max height
        /// </summary>
        private float _dayGraphMaxHeight;

        /// <summary>
        /// MyVitals  Week Graph's XAxisLabels collection
        /// </summary>
        private List<string> _weekGraphXAxisLabels;

        /// <summary>
        /// MyVitals  Week Graph's bar data collection
        /// </summary>
        private List<GraphPointData> _weekGraphBarDataCollection;

        /// <summary>
        /// MyVitals  Week Graph's min High height
        /// </summary>
        private List<GraphPointData> _weekGraphMinMaxBarDataCollection;

        /// <summary>
        /// This variables hold the week graph's Y Axis max and Min value
        /// </summary>
        private ChartBounds _weekGraphDataRange;

        private ChartBounds _monthGraphDataRange;
        private List<string> _monthGraphXAxisLabels;
        private List<GraphPointData> _monthGraphBarDataCollection;

        /// <summary>
        /// MyVitals  Week Max-Min List
        /// </summary>
        private List<bool> _isHighLowValueCollection;

        /// <summary>
        /// Max for vital
        /// </summary>
        private float _upperRange;

        /// <summary>
        /// Min for vital
        /// </summary>
        private float _lowerRange;

        /// <summary>
        /// Homeostatic Range indicator
        /// </summary>
        private float _homeostaticRange;

        private bool _isWeightMonthGridVisible;
        private bool _isHeartRateMonthGridVisible;
        private bool _isDailyActivityMonthGridVisible;
        private bool _isPhysicalActivityMonthGridVisible;
        private bool _isBloodPressureMonthGridVisible;

        #endregion Day/Week/Month Graph View properties
        /// <summary>
        /// Is grid visible
        /// </summary>
        public bool IsGridVisible
        {
            get
            {
                return _isGridVisible;
            }

            set => SetProperty(ref _isGridVisible, value);
        }

        public bool DayViewVisible
        {
            get => _isDayViewVisible;
            set => SetProperty(ref _isDayViewVisible, value);
        }

        public bool WeekViewVisible
        {
            get => _isWeekViewVisible;
            set => SetProperty(ref _isWeekViewVisible, value);
        }

        public bool MonthViewVisible
        {
            get => _isMonthViewVisible;
            set => SetProperty(ref _isMonthViewVisible, value);
        }
        public string HeartRateGraphTitle
        {
            get => _heartRateGraphTitle;
            set => SetProperty(ref _heartRateGraphTitle, value);
        }

        public ICommand DayCommand => new Command(() =>
        {
            IntializeToDayTab();
        });

        public ICommand WeekCommand => new Command(() =>
        {
            WeekCommandLabelText();
        });

        public ICommand MonthCommand => new Command(() =>
        {
            MonthCommandLabelText();
        });

        public bool IsNextButtonEnable
        {
            get => _isNextButtonEnable;
            set => SetProperty(ref _isNextButtonEnable, value);
        }

        public StatisticalFlag WeightVarianceSinceYesterdayStatus
        {
            get => _weightVarianceSinceYesterdayStatus;
            set => SetProperty(ref _weightVarianceSinceYesterdayStatus, value);
        }

        public StatisticalFlag WeightVarianceSinceLastWeekStatus
        {
            get => _weightVarianceSinceLastWeekStatus;
            set => SetProperty(ref _weightVarianceSinceLastWeekStatus, value);
        }

        public string WeightVarianceSinceYesterday
        {
            get => _weightVarianceSinceYesterday;
            set => SetProperty(ref _weightVarianceSinceYesterday, value);
        }

        public string WeightVarianceSinceLastWeek
        {
            get => _weightVarianceSinceLastWeek;
            set => SetProperty(ref _weightVarianceSinceLastWeek, value);
        }

        public string MyVitalsWeight
        {
            get => _myVitalsWeight;
            set => SetProperty(ref _myVitalsWeight, value);
        }

        public string MyVitalsWeightUnit
        {
            get => _myVitalsWeightUnit.Localize();
            set => SetProperty(ref _myVitalsWeightUnit, value);
        }
        public MyVitalsMainPageViewModel(IWeightMeasurementDataService weightMeasurementDataService = null, IBloodPressureMeasurementDataService bloodPressureMeasurementDataService = null, ISymptomJournalDataService symptomJournalDataService = null)
        {
            separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            _isGridVisible = true;

            PageLoadStartTimer(); //For Analytics
            _weightMeasurementDataService = weightMeasurementDataService ?? ApplicationContainer.Resolve<IWeightMeasurementDataService>();
            _bloodPressureMeasurementDataService = bloodPressureMeasurementDataService ?? ApplicationContainer.Resolve<IBloodPressureMeasurementDataService>();
            _symptomJournalDataService = symptomJournalDataService ?? ApplicationContainer.Resolve<ISymptomJournalDataService>();

            //Start database service
            _weightMeasurementDataService.StartDatabaseService();
            _bloodPressureMeasurementDataService.StartDatabaseService();
            _symptomJournalDataService.StartDatabaseService();

            _MyVitalsSettings = MyVitalsSettingsService.GetMyVitalsSettings();
            _weightMeasurementDataService.UpdateMyVitalsSettings(_MyVitalsSettings);

            IntializeToDayTab();

            _currentDate = GetFormattedDate();
            _currentDateText = GetCurrentDateText();
            _upperRange = 20f;
            ResetVitalsSummary();
            MyVitalsWeightUnit = _MyVitalsSettings.VitalsWeightUnit;
            MonthHeartRateGridHeight = 20f;
            InitializeDayWeekMonthGraphProperties();
            InitializeViewRelatedProperties();

            HeartRateGraphTitle = MyVitalsDashboardModelKeys.HeartRateHistoryTitle.Localize() + Constants.Space + Constants.DayTabCount + Constants.Space + MyVitalsDashboardModelKeys.DayTabTitle.Localize();
            WeekDisplayValues = _isRecordingPageRestored;
            _disposeObserverBloodPressure = _bloodPressureMeasurementDataService.BloodPressureMeasurementDataChangeEvent.Subscribe(OnBloodPressureEvent);
            _disposeObserverWeight = _weightMeasurementDataService.MyVitalWeightDataChangeEvent.Subscribe(OnWeightEvent);
           
            if (!_loadedFor14Month)
            {
                _weightMeasurementDataService.Remove14MonthsOldData(DateTime.Now.Date);
                _bloodPressureMeasurementDataService.Remove14MonthsOldData(DateTime.Now.Date);
                _loadedFor14Month = true;
            }

            sameDateDictionary = new Dictionary<string, List<int>>();
        }
        /// <summary>
        /// Handle page appearing event
        /// </summary>
        /// <param name="sender">Instance of event sender</param>
        /// <param name="e">Instance of event argument</param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            IsMonthFitToSingleLine = true;
            IsWeekFitToSingleLine = true;
            ToggleToDayWeekMonthView();
            PopulateActivityGraphData();
            PageLoadStopTimerAndCalculate(); //For Analytics
        }
        /// <summary>
        /// Intialize My Vitals Health
        /// </summary>
        private void IntializeToDayTab()
        {
            IsGridVisible = false;
            DayViewVisible = true;
            WeekViewVisible = false;
            MonthViewVisible = false;
            IsGridVisible = true;
        }

        private void WeekCommandLabelText()
        {
            IsGridVisible = false;
            DayViewVisible = false;
            WeekViewVisible = true;
            MonthViewVisible = false;
            IsGridVisible = true;
        }

        private void MonthCommandLabelText()
        {
            IsGridVisible = false;
            DayViewVisible = false;
            WeekViewVisible = false;
            MonthViewVisible = true;
            IsGridVisible = true;
        }
        private string GetDayAsStringFromCulture()
        {
            if (CultureInfo.CurrentCulture.ToString().Contains(Constants.BrazilianCodeBR))
                return MyVitalsDashboardModelKeys.DayOneDigit;

            return MyVitalsDashboardModelKeys.DayTwoDigit;
        }

        private string AppendPtToBrDate(string dateToCheckForPtBR)
        {
            string day = GetDayAsStringFromCulture();
            return dateToCheckForPtBR.Replace(day, day + Constants.BrazilianMonthInFullName);
        }
    }
}
