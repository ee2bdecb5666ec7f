using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Extensions;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Serilog;
using static Pelvitix.PellaRel.Application.Core.Localization.TranslateExtensionForViewModel;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    /// <summary>
    /// The fields and steps that the other pieces use and hold nowhere: the displayed week and
    /// month with their data, the no-data flags of the charts, the day's summary and its heart rate
    /// history from the server, and the refresh of all three views.
    /// </summary>
    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// The room left above and below the values of a chart.
        /// </summary>
        private const int GraphBoundsMargin = 10;

        /// <summary>
        /// The days of the heart rate history of the day view.
        /// </summary>
        private const int HeartRateHistoryDays = 7;

        private DateTime _displayedWeekStart;
        private List<WeightMeasurementDataWithVariance> _weightMeasurementDataWithVariance = new List<WeightMeasurementDataWithVariance>();
        private List<BloodPressureMeasurementData> _bloodPressureData = new List<BloodPressureMeasurementData>();

        private DateTime startOfViewedMonth;
        private DateTime lastViewedCalendarDate;
        private List<WeightMeasurementDataWithVariance> weightListData = new List<WeightMeasurementDataWithVariance>();
        private List<BloodPressureMeasurementData> bloodPressurelistData = new List<BloodPressureMeasurementData>();
        private bool isMonthFitToSingleLine = true;
        private string myVitalsMonthTimeToMeasure;
        private string myVitalsMonthTime;
        private List<bool> monthGraphSymptomData;
        private float monthWeightAverageValue;
        private ChartBounds monthBloodPressureGraphBounds;
        private List<string> monthBloodPressureYAxisMinors;
        private List<GraphPointData> monthBloodPressureFirstGraphPlotData;
        private List<GraphPointData> monthBloodPressureSecondGraphPlotData;
        private ChartBounds monthHeartRateGraphBounds;
        private List<string> monthHeartRateYAxisMinors;
        private List<GraphPointData> monthHeartRateFirstGraphPlotData;
        private float monthWeightGridHeight;
        private float monthBloodPressureGridHeight;
        private float monthHeartRateGridHeight;
        private bool _isPreviousMonthButtonEnable;
        private bool _isNextMonthButtonEnable;
        private List<string> _monthWeightYAxisMinors;
        private bool _isDisposed;

        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(MyVitalsMainPageViewModel));

        public bool PreviousWeekButtonEnable { get; set { SetProperty(ref field, value); } }

        public bool NextWeekButtonEnable { get; set { SetProperty(ref field, value); } }

        public bool IsWeekWeightGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsWeekBloodPressureGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsWeekHeartRateGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsWeekSymptomGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsMonthWeightGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsMonthBloodPressureGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsMonthHeartRateGraphNoData { get; set { SetProperty(ref field, value); } }

        public bool IsMonthSymptomGraphNoData { get; set { SetProperty(ref field, value); } }

        public string MyVitalsBloodPressure
        {
            get => _myVitalsBloodPressure;
            set => SetProperty(ref _myVitalsBloodPressure, value);
        }

        public string MyVitalsBloodPressureUnit
        {
            get => _myVitalsBloodPressureUnit;
            set => SetProperty(ref _myVitalsBloodPressureUnit, value);
        }

        public string MyVitalsHeartRate
        {
            get => _myVitalsHeartRate;
            set => SetProperty(ref _myVitalsHeartRate, value);
        }

        public string MyVitalsHeartRateUnit
        {
            get => _myVitalsHeartRateUnit;
            set => SetProperty(ref _myVitalsHeartRateUnit, value);
        }

        /// <summary>
        /// The day of the last weight shown.
        /// </summary>
        public string LastRecordedDateText
        {
            get => _lastRecordedDateText;
            set => SetProperty(ref _lastRecordedDateText, value);
        }

        public ChartBounds DayGraphDataRange
        {
            get => _dayGraphDataRange;
            set => SetProperty(ref _dayGraphDataRange, value);
        }

        public List<string> DayGraphXAxisLabels
        {
            get => _dayGraphXAxisLabels;
            set => SetProperty(ref _dayGraphXAxisLabels, value);
        }

        public List<string> DayGraphXAxisGridLines
        {
            get => _dayGraphXAxisGridLines;
            set => SetProperty(ref _dayGraphXAxisGridLines, value);
        }

        /// <summary>
        /// The heart rate of each day of the history, by day.
        /// </summary>
        public List<GraphPointData> DayGraphBarDataCollection
        {
            get => _dayGraphBarDataCollection;
            set => SetProperty(ref _dayGraphBarDataCollection, value);
        }

        public float DayGraphMaxHeight
        {
            get => _dayGraphMaxHeight;
            set => SetProperty(ref _dayGraphMaxHeight, value);
        }

        private static DateTime GetFormattedDate()
        {
            return DateTime.Now.Date;
        }

        private string GetCurrentDateText()
        {
            return FormatMonthDay(DateTime.Now);
        }

        /// <summary>
        /// The day view shows no value until the vitals are read.
        /// </summary>
        private void ResetVitalsSummary()
        {
            MyVitalsWeight = AppResources.CommonDateEmptyValue;
            MyVitalsBloodPressure = AppResources.CommonDateEmptyValue;
            MyVitalsHeartRate = AppResources.CommonDateEmptyValue;
            WeightVarianceSinceYesterday = null;
            WeightVarianceSinceLastWeek = null;
            WeightVarianceSinceYesterdayStatus = StatisticalFlag.None;
            WeightVarianceSinceLastWeekStatus = StatisticalFlag.None;
            LastRecordedDateText = null;
        }

        /// <summary>
        /// The week and the month shown first both end today.
        /// </summary>
        private void InitializeDayWeekMonthGraphProperties()
        {
            PopulateWearableDeviceLastUpdatedTime();
            InitMonth();
        }

        /// <summary>
        /// The charts show no data until the page appears and reads it.
        /// </summary>
        private void InitializeViewRelatedProperties()
        {
            ShowNoProgressGraph();
            ShowNoMonthProgressGraph();
        }

        /// <summary>
        /// Reads the vitals of the day, the displayed week and the displayed month, and the heart
        /// rate history from the server.
        /// </summary>
        private async Task RefreshVitalsAsync()
        {
            RefreshStoredVitals();
            await PopulateHeartRateHistoryAsync();
        }

        /// <summary>
        /// Reads again the vitals kept on the phone: the summary, the displayed week and month.
        /// </summary>
        private void RefreshStoredVitals()
        {
            UpdateVitalsSummary();
            InitializeMonthlyData();
            FetchAndProcessDetailedData();
        }

        /// <summary>
        /// A weight or blood pressure was saved on the entry screen: the stored vitals are read again;
        /// the heart rate is read from the server when this page appears again.
        /// </summary>
        private void OnWeightEvent(WeightMeasurementData weightMeasurementData)
        {
            RefreshStoredVitals();
        }

        private void OnBloodPressureEvent(BloodPressureMeasurementData bloodPressureMeasurementData)
        {
            RefreshStoredVitals();
        }

        /// <summary>
        /// Shows again the view of the tab chosen last.
        /// </summary>
        private void ToggleToDayWeekMonthView()
        {
            if (WeekViewVisible)
            {
                WeekCommandLabelText();
            }
            else if (MonthViewVisible)
            {
                MonthCommandLabelText();
            }
            else
            {
                IntializeToDayTab();
            }
        }

        private void PopulateActivityGraphData()
        {
            RefreshVitals();
        }

        /// <summary>
        /// The last weight and the last blood pressure, with the weight's variances.
        /// </summary>
        private void UpdateVitalsSummary()
        {
            var lastWeight = WeightManualEntryViewModel.LastWeight(_weightMeasurementDataService);
            if (lastWeight != null)
            {
                _myVitalsWeightRecordDate = lastWeight.MeasurementTime;
                MyVitalsWeight = lastWeight.WeightAsPerSettings.Value.ToString("0.#", CultureInfo.CurrentCulture);
                WeightVarianceSinceYesterday = lastWeight.VarianceSinceYesterday;
                WeightVarianceSinceLastWeek = lastWeight.VarianceSinceLastWeek;
                WeightVarianceSinceYesterdayStatus = lastWeight.VarianceYesterdayStatus;
                WeightVarianceSinceLastWeekStatus = lastWeight.VarianceLastWeekStatus;
                LastRecordedDateText = FormatMonthDay(_myVitalsWeightRecordDate);
            }

            var lastBloodPressure = BloodPressureManualEntryViewModel.LastBloodPressure(_bloodPressureMeasurementDataService);
            if (lastBloodPressure != null)
            {
                MyVitalsBloodPressure = lastBloodPressure.Systolic + "/" + lastBloodPressure.Diastolic;
            }
        }

        /// <summary>
        /// The patient's heart rate of the last days, from the server: the day view's history and
        /// its latest value.
        /// </summary>
        private async Task PopulateHeartRateHistoryAsync()
        {
            if (v_ApplicationService.GetProviderIdentity(DeviceCommunicationId) is not CareLinkIdentity identity)
            {
                return;
            }

            var endDate = GetFormattedDate();
            var startDate = endDate.AddDays(-HeartRateHistoryDays);
            try
            {
                var result = await ViewModelLocator.Resolve<ICareLinkGateways>().GetHeartRateData(identity, startDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), endDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
                var days = result?.ResultData?.HeartRateData?.Where(day => day.Value?.AverageDayHeartRate != null).OrderBy(day => day.Key).ToList();
                if (days == null || days.Count == 0)
                {
                    return;
                }

                var graph = new ChartData();
                foreach (var day in days)
                {
                    graph.FirstGraphPlotData.Add(new GraphPointData(day.Key.Date.Subtract(startDate).Days, day.Value.AverageDayHeartRate.Value));
                }

                graph.GraphBounds.Left = 0;
                graph.GraphBounds.Right = HeartRateHistoryDays + 1;
                graph.GraphBounds.Top = days.Max(day => day.Value.AverageDayHeartRate.Value) + GraphBoundsMargin;
                graph.GraphBounds.Bottom = GetSafeZeroValue(days.Min(day => day.Value.AverageDayHeartRate.Value) - GraphBoundsMargin);
                DayGraphXAxisLabels = Enumerable.Range(1, HeartRateHistoryDays).Select(offset => startDate.AddDays(offset).ToString(Localize(LocaleKeys.Plot_GraphDateFormatForSameMonth), ApplyCultureInfo())).ToList();
                DayGraphXAxisGridLines = new List<string> { graph.GraphBounds.Bottom.ToString(CultureInfo.InvariantCulture), graph.GraphBounds.Top.ToString(CultureInfo.InvariantCulture) };
                DayGraphDataRange = graph.GraphBounds;
                DayGraphMaxHeight = graph.GraphBounds.Top;
                DayGraphBarDataCollection = graph.FirstGraphPlotData;
                MyVitalsHeartRate = days.Last().Value.AverageDayHeartRate.Value.ToString(CultureInfo.CurrentCulture);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "The heart rate history could not be read");
            }
        }

        /// <summary>
        /// The week's charts show no data until their data is read.
        /// </summary>
        private void ShowNoProgressGraph()
        {
            IsWeekWeightGraphNoData = true;
            IsWeekBloodPressureGraphNoData = true;
            IsWeekHeartRateGraphNoData = true;
            IsWeekSymptomGraphNoData = true;
        }

        /// <summary>
        /// The month's charts show no data until their data is read.
        /// </summary>
        private void ShowNoMonthProgressGraph()
        {
            IsMonthWeightGraphNoData = true;
            IsMonthBloodPressureGraphNoData = true;
            IsMonthHeartRateGraphNoData = true;
            IsMonthSymptomGraphNoData = true;
        }

        /// <summary>
        /// Reads the weights and the last blood pressure of each day of the displayed week.
        /// </summary>
        private void PopWeightBPHRDataForGraph()
        {
            FetchWeightMeasurementData();
            for (var day = _displayedWeekStart.Date; day <= _displayedWeekEnd.Date; day = day.AddDays(1))
            {
                _bloodPressureData.Add(_bloodPressureMeasurementDataService.FetchEntry(day, false));
            }
        }

        /// <summary>
        /// Reads the weights and the blood pressures of the displayed month.
        /// </summary>
        private void PopMonthWeightBPHRDataForGraph()
        {
            GetListData();
            FetchBloodPressurelistData();
        }

        private string FormatMonthDay(DateTime date)
        {
            return date.ToString(Localize("MyVitalsBattery_LastUpdated_DateFormat_Chart"), ApplyCultureInfo());
        }

        private static string GetDateRangeSeparator()
        {
            return AppNotificationUtils.NewLineString + Localize("MyVitals_Everyrandtext") + AppNotificationUtils.NewLineString;
        }

        private static string FormatToSingleLine(string text)
        {
            return text?.Replace(AppNotificationUtils.NewLineString, " ");
        }
    }
}
