/*
 * Drives the monthly vitals view: a 30-day window that ends on lastViewedCalendarDate and starts
 * 29 days earlier, the bindable chart and title properties, and navigation between windows. The
 * previous and next commands check their enable flags, move the window by exactly 30 days, rebuild
 * the title, and then call FetchAndProcessDetailedData to reload and redraw everything.
 * UpdateHalftDates sets those enable flags from the earliest stored weight, blood pressure and
 * symptom journal entries. The emptiness and constant-value checks read weightListData and
 * bloodPressurelistData, so those lists must already be loaded for the current window.
 */
using CommunityToolkit.Mvvm.Messaging;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether IsMonthFitToSingleLine.
        /// </summary>
        public bool IsMonthFitToSingleLine
        {
            get
            {
                return isMonthFitToSingleLine;
            }

            set
            {
                // The property is stored first, and the displayed text is then recomputed on every
                // assignment, even when the value has not changed, so assigning the current value
                // again refreshes MyVitalsMonthTime.
                SetProperty<bool>(ref isMonthFitToSingleLine, value);

                // True shows the measured title unchanged; false passes it through
                // FormatToSingleLine.
                MyVitalsMonthTime = value ? MyVitalsMonthTimeToMeasure : FormatToSingleLine(MyVitalsMonthTimeToMeasure);
            }
        }

        /// <summary>
        /// get or set the month date range text to measure
        /// </summary>
        public string MyVitalsMonthTimeToMeasure
        {
            get
            {
                return myVitalsMonthTimeToMeasure;
            }

            set
            {
                SetProperty(ref this.myVitalsMonthTimeToMeasure, value);
            }
        }

        /// <summary>
        ///  get or set the month date range text that is shown
        /// </summary>
        public string MyVitalsMonthTime
        {
            get
            {
                return myVitalsMonthTime;
            }

            set
            {
                SetProperty(ref this.myVitalsMonthTime, value);
            }
        }

        /// <summary>
        /// One flag per seven-day slice of the viewed window, ordered oldest first, as produced by
        /// GetMonthSymptomData; true means at least one symptom was recorded in that slice.
        /// </summary>
        public List<bool> MonthSymptomData
        {
            get
            {
                return monthGraphSymptomData;
            }

            set
            {
                SetProperty(ref monthGraphSymptomData, value);
            }
        }

        public ICommand PreviousMonthCommand
        {
            get
            {
                // Each read creates a new Command wrapping ExecutePreviousMonthCommand.
                return new Command(ExecutePreviousMonthCommand);
            }
        }

        public ICommand NextMonthCommand
        {
            get
            {
                return new Command(ExecuteNextMonthCommand);
            }
        }

        public float MonthWeightAverageValue
        {
            get
            {
                // Holds the rounded mean weight for the window, or 0 when every weight value is
                // identical, as computed by CalculateMonthlyWeightAverageData.
                return monthWeightAverageValue;
            }
            set
            {
                SetProperty(ref monthWeightAverageValue, value);
            }
        }

        public ChartBounds MonthBloodPressureGraphBounds
        {
            get
            {
                return monthBloodPressureGraphBounds;
            }
            set
            {
                SetProperty(ref monthBloodPressureGraphBounds, value);
            }
        }
        public List<string> MonthBloodPressureYAxisMinors
        {
            get
            {
                return monthBloodPressureYAxisMinors;
            }
            set
            {
                SetProperty(ref monthBloodPressureYAxisMinors, value);
            }
        }
        public List<GraphPointData> MonthBloodPressureFirstGraphPlotData
        {
            get
            {
                return monthBloodPressureFirstGraphPlotData;
            }
            set
            {
                SetProperty(ref monthBloodPressureFirstGraphPlotData, value);
            }
        }
        public List<GraphPointData> MonthBloodPressureSecondGraphPlotData
        {
            get
            {
                return monthBloodPressureSecondGraphPlotData;
            }
            set
            {
                SetProperty(ref monthBloodPressureSecondGraphPlotData, value);
            }
        }
        public ChartBounds MonthHeartRateGraphBounds
        {
            get
            {
                return monthHeartRateGraphBounds;
            }
            set
            {
                SetProperty(ref monthHeartRateGraphBounds, value);
            }
        }
        public List<string> MonthHeartRateYAxisMinors
        {
            get
            {
                return monthHeartRateYAxisMinors;
            }
            set
            {
                SetProperty(ref monthHeartRateYAxisMinors, value);
            }
        }
        public List<GraphPointData> MonthHeartRateFirstGraphPlotData
        {
            get
            {
                return monthHeartRateFirstGraphPlotData;
            }
            set
            {
                SetProperty(ref monthHeartRateFirstGraphPlotData, value);
            }
        }

        /// <summary>
        /// Half of the weight chart's vertical span, set at the end of UpdateViewData.
        /// </summary>
        public float MonthWeightGridHeight
        {
            get
            {
                return monthWeightGridHeight;
            }
            set
            {
                SetProperty(ref monthWeightGridHeight, value);
            }
        }

        public float MonthBloodPressureGridHeight
        {
            get
            {
                return monthBloodPressureGridHeight;
            }
            set
            {
                SetProperty(ref monthBloodPressureGridHeight, value);
            }
        }

        public float MonthHeartRateGridHeight
        {
            get
            {
                return monthHeartRateGridHeight;
            }
            set
            {
                SetProperty(ref monthHeartRateGridHeight, value);
            }
        }

        private void ExecutePreviousMonthCommand()
        {
            // The command checks the enable flag itself, so an invoke at the oldest allowed window
            // does nothing.
            if (!PreviousMonthButtonEnable)
            {
                return;
            }

            // The window must move before the fetch, because every loader and chart builder reads
            // startOfViewedMonth and lastViewedCalendarDate.
            ViewPreviousMonth();
            FetchAndProcessDetailedData();
        }

        private void ExecuteNextMonthCommand()
        {
            if (!NextMonthButtonEnable)
            {
                return;
            }

            ViewNextMonth();
            FetchAndProcessDetailedData();
        }

        private void InitMonth()
        {
            // The window ends today at midnight and starts 29 days earlier, so it spans 30
            // calendar days including both ends.
            lastViewedCalendarDate = DateTime.Now.Date;
            startOfViewedMonth = lastViewedCalendarDate.AddDays(-29);
            UpdateMonthDateTitle();
        }

        private void ViewPreviousMonth()
        {
            // Stepping back 30 days makes the new end fall one day before the old start, so
            // consecutive windows neither overlap nor leave gaps.
            lastViewedCalendarDate = lastViewedCalendarDate.AddDays(-30);
            startOfViewedMonth = lastViewedCalendarDate.AddDays(-29);
            UpdateMonthDateTitle();
        }

        private void ViewNextMonth()
        {
            // Moving forward mirrors the previous step: the new start lands one day after the old
            // end.
            lastViewedCalendarDate = lastViewedCalendarDate.AddDays(30);
            startOfViewedMonth = lastViewedCalendarDate.AddDays(-29);
            UpdateMonthDateTitle();
        }

        /// <summary>
        /// Copies the three ChartData results into the bound properties; chartData is reused for
        /// weight, then blood pressure, then heart rate, and the shared x-axis labels are computed
        /// only once.
        /// </summary>
        private void UpdateViewData()
        {
            var chartData = GetOneMonthWeightData();

            MonthWeightGraphBounds = chartData.GraphBounds;
            MonthXAxisMinors = GetXAxisMinorsForOneMonthTrend();
            MonthWeightYAxisMinors = chartData.YAxisMinors;
            MonthWeightFirstGraphPlotData = chartData.FirstGraphPlotData;
            MonthWeightAverageValue = chartData.AverageValue;

            chartData = GetMonthBloodPressureData();

            MonthBloodPressureGraphBounds = chartData.GraphBounds;
            MonthBloodPressureYAxisMinors = chartData.YAxisMinors;
            MonthBloodPressureFirstGraphPlotData = chartData.FirstGraphPlotData;
            MonthBloodPressureSecondGraphPlotData = chartData.SecondGraphPlotData;

            chartData = GetMonthHeartRateData();

            MonthHeartRateGraphBounds = chartData.GraphBounds;
            MonthHeartRateYAxisMinors = chartData.YAxisMinors;
            MonthHeartRateFirstGraphPlotData = chartData.FirstGraphPlotData;

            // Grid heights are half of each chart's span; for example Top 130 and Bottom 70 give
            // 30. They are read after all bounds have been assigned.
            MonthWeightGridHeight = (MonthWeightGraphBounds.Top - MonthWeightGraphBounds.Bottom) / 2;
            MonthBloodPressureGridHeight = (MonthBloodPressureGraphBounds.Top - MonthBloodPressureGraphBounds.Bottom) / 2;
            MonthHeartRateGridHeight = (MonthHeartRateGraphBounds.Top - MonthHeartRateGraphBounds.Bottom) / 2;
        }

        private void UpdateMonthDateTitle()
        {
            // The title is the start day, a separator and the end day, with both days formatted by
            // FormatMonthDay.
            MyVitalsMonthTimeToMeasure = FormatMonthDay(startOfViewedMonth) + GetDateRangeSeparator() + FormatMonthDay(lastViewedCalendarDate);
            // Assigning the flag to itself reruns its setter, which recomputes the displayed title
            // from the new measured text.
            IsMonthFitToSingleLine = isMonthFitToSingleLine;
        }

        private void GetListData()
        {
            // Loads the weight rows for the whole window; a null result is replaced with an empty
            // list so later ToList, Any and foreach calls have a list to work on.
            weightListData = _weightMeasurementDataService.FetchEntryWithVariance(startOfViewedMonth, lastViewedCalendarDate);

            if (weightListData == null)
                weightListData = new List<WeightMeasurementDataWithVariance>();
        }

        private void FetchBloodPressurelistData()
        {
            bloodPressurelistData = new List<BloodPressureMeasurementData>();

            // Fetches one blood pressure entry per day, giving 30 calls for a full window; the
            // loops that read this list skip null items.
            for (DateTime currentDate = startOfViewedMonth; currentDate <= lastViewedCalendarDate; currentDate = currentDate.AddDays(1))
            {
                bloodPressurelistData.Add(_bloodPressureMeasurementDataService.FetchEntry(currentDate, false));
            }
        }

        private void UpdateHalftDates()
        {
            var firstWeightEntryDate = _weightMeasurementDataService.FetchFirstEntryDate();
            var firstBloodPressureEntryDate = _bloodPressureMeasurementDataService.FetchFirstEntryDate();
            SymptomJournalEntry firstEntry = _symptomJournalDataService.GetFirstEntry();

            // Previous is allowed when any of the three data sources has its earliest entry before
            // the window start; a missing date or a null journal entry counts as having no older
            // data.
            if ((firstWeightEntryDate.HasValue && firstWeightEntryDate < startOfViewedMonth.Date)
                || (firstBloodPressureEntryDate.HasValue && firstBloodPressureEntryDate < startOfViewedMonth.Date)
                || (firstEntry != null && firstEntry.Timestamp.Date < startOfViewedMonth.Date))
            {
                PreviousMonthButtonEnable = true;
            }
            else
                PreviousMonthButtonEnable = false;

            // Next is disabled only when the window ends exactly today. Because navigation moves
            // in 30-day steps from today, moving forward lands back on today.
            if (((lastViewedCalendarDate.Date) == DateTime.Today))
            {
                NextMonthButtonEnable = false;
            } else
                NextMonthButtonEnable = true;
        }

        /// <summary>
        /// With isBloodPressure true, a row counts as data if it has a systolic or a diastolic
        /// value; with false, it counts only if it has a pulse. Null rows and an empty list both
        /// leave the result true.
        /// </summary>
        private bool IsBloodPressureTableEmpty(bool isBloodPressure)
        {
            var isTableEmpty = true;

            foreach (var mdata in bloodPressurelistData.ToList())
            {
                if (mdata != null)
                {
                    if (isBloodPressure ? ((mdata.Systolic == null) && (mdata.Diastolic == null)) : (mdata.Pulse == null))
                    {
                        continue;
                    }
                    else
                    {
                        isTableEmpty = false;
                        break;
                    }
                }
            }

            return isTableEmpty;
        }

        private bool IsWeightTableEmpty()
        {
            var isTableEmpty = true;

            // This test looks at Weight, while the chart builder plots WeightAsPerSettings.
            foreach (var wdata in weightListData.ToList())
            {
                if (wdata != null)
                {
                    if (wdata.Weight == null)
                    {
                        continue;
                    }
                    else
                    {
                        isTableEmpty = false;
                        break;
                    }
                }
            }

            return isTableEmpty;
        }

        /// <summary>
        /// Returns true when every non-null WeightAsPerSettings equals the first non-null one. For
        /// example, 70, null and 70 give true, while 70 and 71 give false. An empty list, or one
        /// with no values, also gives true because nothing differs from the initial 0.
        /// </summary>
        private bool IsTableFilledWithConstValue()
        {
            var isTableFilledWithConstValue = true;

            float? multipleEntryValue = 0;

            if (weightListData.Any())
            {
                foreach (var listValues in weightListData.Select(data => data.WeightAsPerSettings))
                {
                    if (listValues != null)
                    {
                        multipleEntryValue = listValues;
                        break;
                    }
                }
            }

            foreach (var wdata in weightListData.ToList())
            {
                if (wdata != null && wdata.WeightAsPerSettings != null)
                {
                    if (wdata.WeightAsPerSettings != multipleEntryValue)
                    {
                        isTableFilledWithConstValue = false;
                        break;
                    }
                }
            }

            return isTableFilledWithConstValue;
        }
    }
}
