/*
 * Builds the monthly chart data from the loaded weight and blood pressure lists, along with the
 * weekly symptom flags and the date labels under the x-axis. Each plotted point sits at its day
 * offset from the window start plus 3.5 on an axis that runs from 0 to 36, so day 0 lands at 3.5
 * and day 29 at 32.5. Y bounds come from the smallest and largest values, padded by
 * GraphBoundsMargin, and the bottom and top bounds are the only two y-axis labels.
 * FetchAndProcessDetailedData sets the order of a full refresh, and Dispose releases the two
 * observer subscriptions exactly once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets x axis minors from  last 1 month
        /// </summary>
        private List<string> GetXAxisMinorsForOneMonthTrend()
        {
            // Tick dates start one day before the window end and step back by 7 days while they
            // stay on or after the start. A 30-day window yields end-1, end-8, end-15, end-22 and
            // end-29, which are then reversed into ascending order.
            int currentMonthNumber = 0;
            var listOfDates = new List<DateTime>();
            var finalDates = new List<string>();
            var endDate = this.lastViewedCalendarDate.Date;
            var weekDate = endDate.AddDays(-1);
            // The do-while always adds at least one date, so listOfDates[0] below always exists.
            do
            {
                listOfDates.Add(weekDate);
                weekDate = weekDate.AddDays(-7);
            }
            while (weekDate >= this.startOfViewedMonth);
            listOfDates.Reverse();
            currentMonthNumber = listOfDates[0].Month;
            for (var index = 0; index < listOfDates.Count; index++)
            {
                // The first tick, and any tick that begins a new month, use the full date format
                // in upper case; ticks within the same month as the previous one use the shorter
                // format.
                if (index == 0)
                {
                    finalDates.Add(Pelvitix.PellaRel.Application.Core.Localization.TranslateExtensionForViewModel.ToUpper(listOfDates[index].ToString(LocaleKeys.Plot_GraphDateFormat.Localize(),ApplyCultureInfo())));
                }
                else if (listOfDates[index].Month == currentMonthNumber)
                {
                    finalDates.Add(listOfDates[index].ToString(LocaleKeys.Plot_GraphDateFormatForSameMonth.Localize(), ApplyCultureInfo()));
                }
                else
                {
                    finalDates.Add(Pelvitix.PellaRel.Application.Core.Localization.TranslateExtensionForViewModel.ToUpper(listOfDates[index].ToString(LocaleKeys.Plot_GraphDateFormat.Localize(), ApplyCultureInfo())));
                    currentMonthNumber = listOfDates[index].Month;
                }
            }
            return finalDates;
        }

        /// <summary>
        /// Called only after the list has been checked to be non-empty, so Average does not throw.
        /// When all weights are equal it returns 0; otherwise it returns the rounded mean, for
        /// example 70.2 and 71.6 give 70.9, which rounds to 71. Math.Round's default rounds a
        /// midpoint such as 70.5 to the even value 70.
        /// </summary>
        private float CalculateMonthlyWeightAverageData(List<float> weightList)
        {
            if (this.IsTableFilledWithConstValue())
            {
                return 0;
            }
            else
            {
                return (float)Math.Round(weightList.Average());
            }
        }

        private ChartData GetOneMonthWeightData()
        {
            var weightGraphData = new ChartData();
            // When the window has no weight value at all, the no-data flag is set and the default
            // ChartData is returned without bounds or labels being computed.
            if (this.IsWeightTableEmpty())
            {
                this.IsMonthWeightGraphNoData = true;
                return weightGraphData;
            }
            else
            {
                this.IsMonthWeightGraphNoData = false;
            }

            var yAxisWeightMinorsMonthly = new List<float>();
            foreach (var values in this.weightListData.ToList())
            {
                if (values != null && values.WeightAsPerSettings != null)
                {
                    if (values.MeasurementTime.Date >= this.startOfViewedMonth.Date && values.MeasurementTime.Date <= this.lastViewedCalendarDate.Date)
                    {
                        // Days counts whole days since the window start, which is midnight, so a
                        // reading taken at 18:00 on start+10 is plotted at x 13.5.
                        weightGraphData.FirstGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.startOfViewedMonth).Days + 3.5), (float)values.WeightAsPerSettings, null));
                        yAxisWeightMinorsMonthly.Add((float)values.WeightAsPerSettings);
                    }

                }
            }
            // Left bound value for X-axis
            weightGraphData.GraphBounds.Left = 0;
            // Right bound value for X-axis
            weightGraphData.GraphBounds.Right = 36;

            // Top and Bottom start at 0 and keep that value when no point falls inside the window,
            // because the range method then does nothing.
            weightGraphData.GraphBounds.Top = 0;
            weightGraphData.GraphBounds.Bottom = 0;
            this.CalculateMonthlyWeightRange(weightGraphData, yAxisWeightMinorsMonthly);
            weightGraphData.YAxisMinors.Add(weightGraphData.GraphBounds.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            weightGraphData.YAxisMinors.Add(weightGraphData.GraphBounds.Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return weightGraphData;
        }

        private void CalculateMonthlyWeightRange(ChartData weightGraphData, List<float> yAxisWeightMinorsMonthly)
        {
            //Calculate scale for One Month LineChart
            if (yAxisWeightMinorsMonthly.Any())
            {
                float topBound;
                float bottomBound;
                // When the minimum is at least the margin, both bounds are padded from the rounded
                // extremes. For example, a minimum of 60.4 and a maximum of 72.6 give Top
                // 73+GraphBoundsMargin and Bottom 60-GraphBoundsMargin.
                if (yAxisWeightMinorsMonthly.Min() >= GraphBoundsMargin)
                {
                    //top value calculated from Weight data
                    topBound = (float)(Math.Round(yAxisWeightMinorsMonthly.Max()) + GraphBoundsMargin);
                    //Bottom value calculated from Weight data
                    bottomBound = (float)(Math.Round(yAxisWeightMinorsMonthly.Min()) - GraphBoundsMargin);
                }
                else
                {
                    // Otherwise the bottom is pinned to 0, and the top is raised by the amount the
                    // minimum fell short of the margin, on top of the normal padding.
                    topBound = (float)(Math.Round(yAxisWeightMinorsMonthly.Max()) + (GraphBoundsMargin - Math.Round(yAxisWeightMinorsMonthly.Min())) + GraphBoundsMargin);
                    bottomBound = 0;

                }
                // Rounding can still push the bottom below zero, so it is clamped to 0.
                if (bottomBound < 0)
                {
                    bottomBound = 0;
                }
                weightGraphData.GraphBounds.Top = topBound;
                weightGraphData.GraphBounds.Bottom = bottomBound;
                //Calculate weight average for One Month LineChart
                weightGraphData.AverageValue = CalculateMonthlyWeightAverageData(yAxisWeightMinorsMonthly);
            }
        }

        /// <summary>
        ///  This method is used to fetch and calculate the one month BP data to plot
        /// </summary>
        private ChartData GetMonthBloodPressureData()
        {
            var bloodPressureGraphData = new ChartData();
            // The no-data flag is cleared inside AddMonthBloodPressureDataChartValues, so it is
            // set on both paths.
            if (!this.IsBloodPressureTableEmpty(true))
            {
                return this.AddMonthBloodPressureDataChartValues(bloodPressureGraphData);
            }
            this.IsMonthBloodPressureGraphNoData = true;
            return bloodPressureGraphData;
        }

        /// <summary>
        /// Retrieves and calculates the monthly blood pressure data to select the chart values
        /// </summary>
        /// <param name="bloodPressureGraphData">Chart data object with corresponding properties for selecting chart values </param>
        /// <returns>Chart Data Values</returns>
        private ChartData AddMonthBloodPressureDataChartValues(ChartData bloodPressureGraphData)
        {
            this.IsMonthBloodPressureGraphNoData = false;
            var yAxisSystolicMinorsMonthly = new List<int>();
            var yAxisDiastolicMinorsMonthly = new List<int>();

            foreach (var values in this.bloodPressurelistData.ToList())
            {
                // Only rows that have both a systolic and a diastolic value are plotted, and both
                // series share the same x position so each day's pair lines up.
                if (values != null && values.Systolic != null && values.Diastolic != null)
                {
                    if (values.MeasurementTime.Date >= this.startOfViewedMonth.Date && values.MeasurementTime.Date <= this.lastViewedCalendarDate.Date)
                    {
                        bloodPressureGraphData.FirstGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.startOfViewedMonth).Days + 3.5), (float)values.Systolic, null));
                        bloodPressureGraphData.SecondGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.startOfViewedMonth).Days + 3.5), (float)values.Diastolic, null));
                        yAxisSystolicMinorsMonthly.Add((int)values.Systolic);
                        yAxisDiastolicMinorsMonthly.Add((int)values.Diastolic);
                    }

                }
            }
            // Left bound value for X-axis
            bloodPressureGraphData.GraphBounds.Left = 0;
            // Right bound value for X-axis
            bloodPressureGraphData.GraphBounds.Right = 36;
            // Each margin is 0 when its list is empty, which lets the fallback in
            // CompareGraphTopBottomBoundValueAndReturnValue take over.
            float systolicTopMargin = yAxisSystolicMinorsMonthly.Count > 0 ? yAxisSystolicMinorsMonthly.Max() + GraphBoundsMargin : 0;
            float systolicBottomMargin = yAxisSystolicMinorsMonthly.Count > 0 ? yAxisSystolicMinorsMonthly.Min() - GraphBoundsMargin : 0;
            float diastolicTopMargin = yAxisDiastolicMinorsMonthly.Count > 0 ? yAxisDiastolicMinorsMonthly.Max() + GraphBoundsMargin : 0;
            float diastolicBottomMargin = yAxisDiastolicMinorsMonthly.Count > 0 ? yAxisDiastolicMinorsMonthly.Min() - GraphBoundsMargin : 0;
            //set TopBound from systolic bp, falling back to diastolic bp
            bloodPressureGraphData.GraphBounds.Top = CompareGraphTopBottomBoundValueAndReturnValue(systolicTopMargin, diastolicTopMargin);
            //set BottomBound from diastolic bp, falling back to systolic bp
            bloodPressureGraphData.GraphBounds.Bottom = CompareGraphTopBottomBoundValueAndReturnValue(diastolicBottomMargin, systolicBottomMargin);
            bloodPressureGraphData.YAxisMinors.Add(bloodPressureGraphData.GraphBounds.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bloodPressureGraphData.YAxisMinors.Add(bloodPressureGraphData.GraphBounds.Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return bloodPressureGraphData;
        }

        /// <summary>
        /// Returns the first value if it is positive, otherwise the second if it is positive, and
        /// otherwise 0. A diastolic bottom that is zero or negative therefore falls back to the
        /// systolic bottom.
        /// </summary>
        private static float CompareGraphTopBottomBoundValueAndReturnValue(float yAxisTopMarginMonthlyBP, float yAxisBottomMarginMonthlyBP)
        {
            if (yAxisTopMarginMonthlyBP > 0)
            {
                return yAxisTopMarginMonthlyBP;
            }
            else if (yAxisBottomMarginMonthlyBP > 0)
            {
                return yAxisBottomMarginMonthlyBP;
            }
            return 0;
        }

        private ChartData GetMonthHeartRateData()
        {
            var heartRateData = new ChartData();
            // A false argument makes the emptiness check look at pulse values instead of blood
            // pressure.
            if (this.IsBloodPressureTableEmpty(false))
            {
                this.IsMonthHeartRateGraphNoData = true;
                return heartRateData;
            }
            else
            {
                this.IsMonthHeartRateGraphNoData = false;
            }

            var yAxisMinorsMonthlyHR = new List<int>();
            foreach (var values in this.bloodPressurelistData.ToList())
            {
                if (values != null && values.Pulse != null)
                {
                    if (values.MeasurementTime.Date >= this.startOfViewedMonth.Date && values.MeasurementTime.Date <= this.lastViewedCalendarDate.Date)
                    {
                        heartRateData.FirstGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.startOfViewedMonth).Days + 3.5), (float)values.Pulse, null));
                        yAxisMinorsMonthlyHR.Add((int)values.Pulse);
                    }

                }
            }
            heartRateData.GraphBounds.Left = 0;
            heartRateData.GraphBounds.Right = 36;

            // Heart rate bounds are the pulse extremes padded by GraphBoundsMargin, or 0 and 0
            // when no pulse falls inside the window.
            heartRateData.GraphBounds.Top = (float)(yAxisMinorsMonthlyHR.Count > 0 ? yAxisMinorsMonthlyHR.Max() + GraphBoundsMargin : 0);
            heartRateData.GraphBounds.Bottom = (float)(yAxisMinorsMonthlyHR.Count > 0 ? yAxisMinorsMonthlyHR.Min() - GraphBoundsMargin : 0);
            heartRateData.YAxisMinors.Add(heartRateData.GraphBounds.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            heartRateData.YAxisMinors.Add(heartRateData.GraphBounds.Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return heartRateData;
        }

        private void GetMonthSymptomData()
        {
            //fetch symptom data for month or latest 28 days
            var endDate = new DateTime(this.lastViewedCalendarDate.Year, this.lastViewedCalendarDate.Month, this.lastViewedCalendarDate.Day);
            var startDate = endDate.AddDays(-6);

            var viewData = new List<bool>();

            //Fetch count of symptom records for the month
            var symptomDataHistory = this._symptomJournalDataService.GetSymptomDataCount(this.startOfViewedMonth.Date, this.lastViewedCalendarDate.Date);

            //Calculate symptom data seven days wise
            while (endDate.Date >= this.startOfViewedMonth.Date)
            {
                // A bucket is true when any record inside it has a SymptomTotalCount above 0.
                if (!symptomDataHistory.Where(x => x.SymptomTotalCount > 0 && x.date.Date >= startDate.Date && x.date.Date <= endDate.Date).Any())
                {
                    viewData.Add(false);
                }
                else
                {
                    viewData.Add(true);
                }

                startDate = startDate.AddDays(-7);
                endDate = endDate.AddDays(-7);

                if (startDate.Date < this.startOfViewedMonth.Date)
                {
                    startDate = this.startOfViewedMonth.Date;
                }
            }

            if (viewData.Contains(true))
            {
                this.IsMonthSymptomGraphNoData = false;
            }
            else
            {
                this.IsMonthSymptomGraphNoData = true;
            }

            // Buckets were gathered newest first, so reversing them puts the oldest first,
            // matching the order of the x-axis.
            viewData.Reverse();

            MonthSymptomData = viewData;
        }

        private void FetchAndProcessDetailedData()
        {
            // The weight and blood pressure lists are reset to empty before anything is loaded, so
            // the previous window's rows are not reused. UpdateViewData reads these lists and
            // UpdateHalftDates reads the window dates, so both run last.
            this.ShowNoMonthProgressGraph();
            this.weightListData = new List<WeightMeasurementDataWithVariance>();
            this.bloodPressurelistData = new List<BloodPressureMeasurementData>();
            this.GetMonthSymptomData();
            this.PopMonthWeightBPHRDataForGraph();
            this.UpdateHalftDates();
            this.UpdateViewData();
        }

        /// <summary>
        /// Dispose all
        /// </summary>
        /// <param name="disposing">Bool to dispose method</param>
        protected override void Dispose(bool disposing)
        {
            // The guard makes repeated Dispose calls do nothing after the first one.
            if (this._isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _disposeObserverBloodPressure?.Dispose();
                _disposeObserverWeight?.Dispose();
            }

            this._isDisposed = true;
            base.Dispose(disposing);
        }

        private async void FetchData()
        {
            // As an async void method, FetchData returns to its caller at the first await, and the
            // refresh continues afterwards without the caller being able to await it.
            await this.RefreshVitalsAsync();
        }
    }
}
