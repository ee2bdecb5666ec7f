/*
 * Drives the weekly vitals view: a seven-day window from _displayedWeekStart to _displayedWeekEnd
 * that starts on the week ending today and moves 7 days at a time. Each move rebuilds the
 * three-line title and then calls InitializeMonthlyData. PopulateWeekChartData copies the weight,
 * blood pressure and heart rate ChartData produced by the Build methods into the bound properties
 * and derives the grid heights. UpdatePreviousNextButtonEnabled and the missing-data checks read
 * the earliest stored entries and the loaded lists, _weightMeasurementDataWithVariance and
 * _bloodPressureData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Extensions;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Microsoft.Maui.Controls;
using static Pelvitix.PellaRel.Application.Core.Localization.TranslateExtensionForViewModel;

using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        #region Week chart properties

        /// <summary>
        /// These properties use the field keyword: the getter returns the compiler-provided backing
        /// field, and the setter stores the value and raises a change notification through
        /// SetProperty.
        /// </summary>
        public ChartBounds WeekWeightGraphBounds { get; set { SetProperty(ref field, value); } }
        public List<string> WeekXAxisMinors { get; set { SetProperty(ref field, value); } }
        public List<string> WeekWeightYAxisMinors { get; set { SetProperty(ref field, value); } }
        public List<GraphPointData> WeekWeightFirstGraphPlotData { get; set { SetProperty(ref field, value); } }

        /// <summary>
        /// Stores the average value of the weight for the displayed week.
        /// </summary>
        public float WeekWeightAverageValue { get; set { SetProperty(ref field, value); } } 

        public ChartBounds WeekBloodPressureGraphBounds { get; set { SetProperty(ref field, value); } }
        public List<string> WeekBloodPressureYAxisMinors { get; set { SetProperty(ref field, value); } }
        public List<GraphPointData> WeekBloodPressureFirstGraphPlotData { get; set { SetProperty(ref field, value); } }
        public List<GraphPointData> WeekBloodPressureSecondGraphPlotData { get; set { SetProperty(ref field, value); } }

        public ChartBounds WeekHeartRateGraphBounds { get; set { SetProperty(ref field, value); } }
        public List<string> WeekHeartRateYAxisMinors { get; set { SetProperty(ref field, value); } }
        public List<GraphPointData> WeekHeartRateFirstGraphPlotData { get; set { SetProperty(ref field, value); } }

        /// <summary>
        /// Besides raising a change notification, the setter copies the value into the static
        /// _displayValueLabel.
        /// </summary>
        public bool WeekDisplayValues
        {
            get => field;
            set
            {
                SetProperty(ref field, value);
                SetDisplayValueLabel(value);
            }
        }

        public float WeekHeartRateGridHeight { get; set { SetProperty(ref field, value); } }
        public float WeekBloodPressureGridHeight { get; set { SetProperty(ref field, value); } }
        public float WeekWeightGridHeight { get; set { SetProperty(ref field, value); } }
        #endregion

        #region Global properties

        private DateTime _displayedWeekEnd;

        /// <summary>
        /// Being static, this flag is shared by every instance of the view model, so the last
        /// WeekDisplayValues assignment on any instance wins.
        /// </summary>
        private static bool _displayValueLabel;

        public string MyVitalsWeekTime { get; set { SetProperty(ref field, value); } }

        public string MyVitalsWeekTimeToMeasure { get; set { SetProperty(ref field, value); } }

        public List<bool> WeekSymptomData { get; set { SetProperty(ref field, value); } }

        /// <summary>
        /// Each read creates a new Command.
        /// </summary>
        public ICommand PreviousWeekCommand => new Command(PreviousWeekTapped);

        public ICommand NextWeekCommand => new Command(NextWeekTapped);

        public bool IsWeekFitToSingleLine
        {
            get => _isWeekFitToSingleLine;
            set
            {
                SetProperty(ref _isWeekFitToSingleLine, value);

                // True shows the measured three-line text; false replaces each line break with a
                // space.
                MyVitalsWeekTime = value ? MyVitalsWeekTimeToMeasure : MyVitalsWeekTimeToMeasure.Replace(AppNotificationUtils.NewLineString, " ");
            }
        }
        /// <summary>
        /// Starts as true, so the first title keeps its line breaks.
        /// </summary>
        bool _isWeekFitToSingleLine = true;

        #endregion

        #region Private methods        

        private static void SetDisplayValueLabel(bool displayValueLabel)
        {
            _displayValueLabel = displayValueLabel;
        }

        private void PopulateWearableDeviceLastUpdatedTime()
        {
            // The window ends today at midnight and starts 6 days earlier, which makes 7 days
            // including both ends.
            _displayedWeekEnd = DateTime.Now.Date;
            _displayedWeekStart = _displayedWeekEnd.AddDays(-6);

            UpdateDeviceLastUpdatedTime();
        }

        private void UpdateDeviceLastUpdatedTime()
        {
            // The title puts the start date, a localized middle text and the end date on separate
            // lines, with both dates using the same localized format and culture.
            MyVitalsWeekTimeToMeasure = _displayedWeekStart.ToString(Localize("MyVitalsBattery_LastUpdated_DateFormat_Chart"), ApplyCultureInfo()) + AppNotificationUtils.NewLineString +
                Localize("MyVitals_Everyrandtext") + AppNotificationUtils.NewLineString +
                _displayedWeekEnd.ToString(Localize("MyVitalsBattery_LastUpdated_DateFormat_Chart"), ApplyCultureInfo());

            // Assigning the flag to itself reruns the setter, so MyVitalsWeekTime is rebuilt from
            // the new text.
            IsWeekFitToSingleLine = _isWeekFitToSingleLine;
        }

        /// <summary>
        /// Moves the displayed range to the previous week.
        /// </summary>
        private void ShowPreviousWeek()
        {
            // Moving the end back 7 days and deriving the start from it keeps consecutive weeks
            // adjacent, with the new end falling one day before the old start.
            _displayedWeekEnd = _displayedWeekEnd.AddDays(-7);
            _displayedWeekStart = _displayedWeekEnd.AddDays(-6);
            UpdateDeviceLastUpdatedTime();

        }

        /// <summary>
        /// Moves the displayed range to the next week.
        /// </summary>
        private void ShowNextWeek()
        {
            _displayedWeekEnd = _displayedWeekEnd.AddDays(7);
            _displayedWeekStart = _displayedWeekEnd.AddDays(-6);
            UpdateDeviceLastUpdatedTime();

        }

        /// <summary>
        /// Method updates the week chart for the measurements (Weight/BP/HeartRate).
        /// </summary>
        private void PopulateWeekChartData()
        {
            // The order mirrors the monthly UpdateViewData: weight, the shared x-axis labels,
            // blood pressure and heart rate. Grid heights come last and are half of each span, so
            // Top 90 and Bottom 50 give 20.
            ChartData weightData = BuildWeekWeightStat();
            WeekWeightGraphBounds = weightData.GraphBounds;
            WeekXAxisMinors = BuildGraphWeekXAxisValues();
            WeekWeightYAxisMinors = weightData.YAxisMinors;
            WeekWeightFirstGraphPlotData = weightData.FirstGraphPlotData;
            WeekWeightAverageValue = weightData.AverageValue;

            ChartData bloodPressureData = BuildWeekBloodPressureStat();
            WeekBloodPressureGraphBounds = bloodPressureData.GraphBounds;
            WeekBloodPressureYAxisMinors = bloodPressureData.YAxisMinors;
            WeekBloodPressureFirstGraphPlotData = bloodPressureData.FirstGraphPlotData;
            WeekBloodPressureSecondGraphPlotData = bloodPressureData.SecondGraphPlotData;

            ChartData heartRateData = BuildWeekHeartRateStat();
            WeekHeartRateGraphBounds = heartRateData.GraphBounds;
            WeekHeartRateYAxisMinors = heartRateData.YAxisMinors;
            WeekHeartRateFirstGraphPlotData = heartRateData.FirstGraphPlotData;

            WeekWeightGridHeight = (WeekWeightGraphBounds.Top - WeekWeightGraphBounds.Bottom) / 2;
            WeekBloodPressureGridHeight = (WeekBloodPressureGraphBounds.Top - WeekBloodPressureGraphBounds.Bottom) / 2;
            WeekHeartRateGridHeight = (WeekHeartRateGraphBounds.Top - WeekHeartRateGraphBounds.Bottom) / 2;
        }

        /// <summary>
        /// Loads the weight measurements of the displayed week.
        /// </summary>
        private void FetchWeightMeasurementData()
        {
            // A null result is replaced with an empty list so the missing-data check can iterate
            // it.
            _weightMeasurementDataWithVariance = _weightMeasurementDataService.FetchEntryWithVariance(_displayedWeekStart, _displayedWeekEnd);
            if (_weightMeasurementDataWithVariance == null)
                _weightMeasurementDataWithVariance = new List<WeightMeasurementDataWithVariance>();
        }

        private void PreviousWeekTapped()
        {
            // The command repeats the enable check, so tapping at the boundary has no effect.
            if (!PreviousWeekButtonEnable)
                return;

            // The window moves first, and InitializeMonthlyData then runs with the new dates.
            ShowPreviousWeek();
            InitializeMonthlyData();
        }

        private void NextWeekTapped()
        {
            if (!NextWeekButtonEnable)
                return;

            ShowNextWeek();
            InitializeMonthlyData();
        }

        /// <summary>
        /// Updates the Previous Next arrows display on the page depending on the previous
        /// and future data available.
        /// </summary>
        private void UpdatePreviousNextButtonEnabled()
        {
            var firstWeightMeasurementDate = _weightMeasurementDataService.FetchFirstEntryDate();
            var firstBloodPressureMeasurementDate = _bloodPressureMeasurementDataService.FetchFirstEntryDate();
            SymptomJournalEntry symptomEntry = _symptomJournalDataService.GetFirstEntry();

            // The checks run in order and the first data source with an entry older than the week
            // start enables Previous; only when none qualifies is it disabled.
            if (firstWeightMeasurementDate.HasValue && firstWeightMeasurementDate.Value < _displayedWeekStart.Date)
            {
                PreviousWeekButtonEnable = true;
            }
            else if (firstBloodPressureMeasurementDate.HasValue && firstBloodPressureMeasurementDate.Value < _displayedWeekStart.Date)
            {
                PreviousWeekButtonEnable = true;
            }
            else if (symptomEntry != null && symptomEntry.Timestamp.Date < _displayedWeekStart.Date)
            {
                PreviousWeekButtonEnable = true;
            }
            else
            {
                PreviousWeekButtonEnable = false;
            }

            // Next is disabled only when the displayed week ends exactly today, which is where the
            // 7-day steps starting from today land again.
            if (_displayedWeekEnd.Date == DateTime.Today)
            {
                NextWeekButtonEnable = false;

            }
            else
            {
                NextWeekButtonEnable = true;
            }
        }

        /// <summary>
        /// Checks whether the displayed week has no weight data.
        /// </summary>
        /// <returns>True if no weight value is present.</returns>
        private bool IsWeightDataForWeekMissing()
        {
            // Returns true for an empty list, or when every row is null or has no Weight value.
            bool isWeightDataMissing = true;

            foreach (var x in _weightMeasurementDataWithVariance.ToList())
            {
                if (x != null && x.Weight.HasValue)
                {
                    isWeightDataMissing = false;
                    break;
                }
            }

            return isWeightDataMissing;
        }

        /// <summary>
        /// Checks whether the displayed week has no HeartRate/BP data.
        /// </summary>
        /// <param name="isItBloodPressureDataQuery">True to check blood pressure values, false to check pulse values.</param>
        /// <returns>True if no matching value is present.</returns>
        private bool IsDataForWeekMissing(bool isItBloodPressureDataQuery)
        {
            // The blood pressure query counts a row if it has a systolic or a diastolic value,
            // while the pulse query counts only Pulse; null rows are skipped, and an empty list
            // returns true.
            bool isBloodPressureDataMissing = true;
            foreach (var x in _bloodPressureData.ToList())
            {
                if (x != null)
                {
                    if (isItBloodPressureDataQuery)
                    {
                        if (x.Systolic.HasValue || x.Diastolic.HasValue)
                        {
                            isBloodPressureDataMissing = false;
                            break;
                        }
                    }
                    else
                    {
                        if (x.Pulse.HasValue)
                        {
                            isBloodPressureDataMissing = false;
                            break;
                        }
                    }
                }
            }

            return isBloodPressureDataMissing;
        }

        #endregion
    }
}
