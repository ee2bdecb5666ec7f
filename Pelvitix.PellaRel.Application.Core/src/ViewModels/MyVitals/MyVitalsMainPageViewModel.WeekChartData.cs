/*
 * Builds the week view of the vitals page: seven x-axis date labels, a ChartData each for weight,
 * blood pressure and heart rate, and one flag per day for symptoms, all limited to the days from
 * _displayedWeekStart through _displayedWeekEnd. Each chart builder first runs a missing-data
 * check. If data is missing, it sets its Is…GraphNoData flag and returns an empty ChartData.
 * Otherwise it plots each reading at x = whole days since the week start plus one, inside fixed x
 * bounds 0 to 8, and adds the y bounds as two YAxisMinors labels. Blood pressure hands its raw
 * values from one method to the next through the shared sameDateDictionary.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using Microsoft.Maui.Graphics;

    using CommunityToolkit.Mvvm.Input;
    using Pelvitix.PellaRel.Application.Core.Localization;
    using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
    using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
    using Pelvitix.PellaRel.Application.Content.Resources;
    using Color = Microsoft.Maui.Graphics.Color;
    using Microsoft.Maui.Controls;
    using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
    using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
    using static Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model.Const.MyVitalsConstants;

    public partial class MyVitalsMainPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Creates the X values for graph based on measurement start and end dates.  
        /// Will return 7 labels.
        /// </summary>
        /// <returns></returns>
        private List<string> BuildGraphWeekXAxisValues()
        {
            // tempMonth follows the month of the day labelled last, so the week's first day and
            // the first day of any new month use the uppercased EEE pattern while every other day
            // uses the plain pattern.
            var tempMonth = 0;
            var xAxis = new List<string>();
            // The first label always uses the Common_PellaRelDateFormatEEE pattern, uppercased and
            // formatted with the culture from ApplyCultureInfo.
            xAxis.Add(TranslateExtensionForViewModel.ToUpper(_displayedWeekStart.ToString(TranslateExtensionForViewModel.Localize(TranslationKeys.Common_PellaRelDateFormatEEE), (IFormatProvider)ApplyCultureInfo())));

            tempMonth = _displayedWeekStart.Month;
            DateTime tmpDate = _displayedWeekStart.AddDays(1);

            // Six more days give seven labels in all; for a week starting on the 29th of a 31-day
            // month, the 29th and the 1st get the EEE pattern, while the 30th, the 31st and the
            // 2nd to 4th get the plain one.
            for (int i = 0; i < 6; i++)
            {
                if (tempMonth == tmpDate.Month)
                {
                    xAxis.Add(tmpDate.ToString(TranslateExtensionForViewModel.Localize(TranslationKeys.Common_PellaRelDateFormat), (IFormatProvider)ApplyCultureInfo()));
                }
                else
                {
                    xAxis.Add(TranslateExtensionForViewModel.ToUpper(tmpDate.ToString(TranslateExtensionForViewModel.Localize(TranslationKeys.Common_PellaRelDateFormatEEE), (IFormatProvider)ApplyCultureInfo())));
                }

                // Only adjacent days are compared, so a month change is caught on exactly the
                // first day of the new month.
                tempMonth = tmpDate.Month;
                tmpDate = tmpDate.AddDays(1);
            }

            return xAxis;
        }

        /// <summary>
        /// Build the YAxis values for graph based on the Weight measurement data variance.  
        /// Will return multiple labels as per the data.
        /// </summary>
        /// <returns></returns>
        private List<string> BuildWeightGraphYAxisVariance(WeightMeasurementDataWithVariance weightVariance)
        {
            // Each line is the variance number followed by the localized yesterday or last-week
            // text. A SignificantlyHigh flag adds an extra leading character, IdealOrNormal adds
            // none, and any other flag adds no line, so the list holds zero to two entries with
            // yesterday first.
            var varianceText = new List<string>();
            if (weightVariance.VarianceYesterdayStatus == StatisticalFlag.SignificantlyHigh)
            {
                varianceText.Add("ꍒ" + weightVariance.VarianceSinceYesterday + " " + TranslateExtensionForViewModel.Localize(TranslationKeys.Common_VariancePopupYesterday));
            }
            else if (weightVariance.VarianceYesterdayStatus == StatisticalFlag.IdealOrNormal)
            {
                varianceText.Add(weightVariance.VarianceSinceYesterday + " " + TranslateExtensionForViewModel.Localize(TranslationKeys.Common_VariancePopupYesterday));
            }

            if (weightVariance.VarianceLastWeekStatus == StatisticalFlag.SignificantlyHigh)
            {
                varianceText.Add("ꍒ" + weightVariance.VarianceSinceLastWeek + " " + TranslateExtensionForViewModel.Localize(TranslationKeys.Common_VariancePopupLastWeek));
            }
            else if (weightVariance.VarianceLastWeekStatus == StatisticalFlag.IdealOrNormal)
            {
                varianceText.Add(weightVariance.VarianceSinceLastWeek + " " + TranslateExtensionForViewModel.Localize(TranslationKeys.Common_VariancePopupLastWeek));
            }

            return varianceText;
        }

        /// <summary>
        /// Creates the chart Weight Stat
        /// </summary>
        /// <returns></returns>
        private ChartData BuildWeekWeightStat()
        {
            ChartData weekWeightStatsData = new ChartData();

            // On missing data the no-data flag is set and an empty ChartData without bounds or
            // labels is returned; otherwise the flag is cleared, so a true left by an earlier week
            // does not persist.
            if (IsWeightDataForWeekMissing())
            {
                IsWeekWeightGraphNoData = true;
                return weekWeightStatsData;
            }
            else
            {
                IsWeekWeightGraphNoData = false;
            }

            List<float> weightValues = new List<float>();

            // Readings with no WeightAsPerSettings or with a date outside the displayed week are
            // skipped; the comparison uses dates only, so both boundary days count in full.
            foreach (var timeSeriesWeightData in _weightMeasurementDataWithVariance.ToList<WeightMeasurementDataWithVariance>())
            {
                if (timeSeriesWeightData?.WeightAsPerSettings != null && (timeSeriesWeightData.MeasurementTime.Date >= _displayedWeekStart.Date && timeSeriesWeightData.MeasurementTime.Date <= _displayedWeekEnd.Date))
                {
                    // A reading 2 days and 9 hours after _displayedWeekStart lands at x = 3, so
                    // the week fills x = 1 to 7 and the bounds 0 and 8 leave a margin on each
                    // side; each point carries its variance lines from
                    // BuildWeightGraphYAxisVariance.
                    weekWeightStatsData.FirstGraphPlotData.Add(new GraphPointData(timeSeriesWeightData.MeasurementTime.Subtract(_displayedWeekStart).Days + 1, (float)timeSeriesWeightData.WeightAsPerSettings.Value, BuildWeightGraphYAxisVariance(timeSeriesWeightData)));
                    weightValues.Add((float)timeSeriesWeightData.WeightAsPerSettings.Value);
                }
            }

            // Top and Bottom start at 0 and stay there when no value was collected, because
            // UpdateGraphBounds leaves the bounds untouched for an empty list.
            weekWeightStatsData.GraphBounds.Left = 0f;
            weekWeightStatsData.GraphBounds.Right = 8f;
            weekWeightStatsData.GraphBounds.Top = 0f;
            weekWeightStatsData.GraphBounds.Bottom = 0f;

            UpdateGraphBounds(weekWeightStatsData, weightValues);

            // Bottom is added before Top, both with the invariant culture, so a fraction always
            // uses a dot whatever the phone's language.
            weekWeightStatsData.YAxisMinors.Add(weekWeightStatsData.GraphBounds.Bottom.ToString(CultureInfo.InvariantCulture));
            weekWeightStatsData.YAxisMinors.Add(weekWeightStatsData.GraphBounds.Top.ToString(CultureInfo.InvariantCulture));

            // Math.Round rounds a .5 average to the even neighbour, so 72.5 gives 72 and 73.5
            // gives 74; an empty list gives 0.
            weekWeightStatsData.AverageValue = weightValues.Any() ? (int)Math.Round(weightValues.Average()) : 0;

            return weekWeightStatsData;
        }

        /// <summary>
        /// Update the Weight Graph bounds
        /// </summary>
        /// <param name="chartData"></param>
        /// <param name="weightValues"></param>
        private void UpdateGraphBounds(ChartData chartData, List<float> weightValues)
        {
            if (weightValues.Any())
            {
                // Below 10, Top also grows by the gap between the rounded minimum and 10: a
                // minimum of 4.2 and a maximum of 8.6 give Top 9 + 6 + 10 = 25, and Bottom 4 − 10
                // = −6, which is clamped to 0.
                if (weightValues.Min() < 10)
                {
                    chartData.GraphBounds.Top = (float)(Math.Round(weightValues.Max()) + (10 - Math.Round(weightValues.Min())) + 10);
                    float minimumBottom = (float)Math.Round(weightValues.Min()) - 10;
                    if (minimumBottom < 0)
                    {
                        minimumBottom = 0;
                    }
                    chartData.GraphBounds.Bottom = minimumBottom;
                }
                else
                {
                    // The rounded extremes are widened by 10, so 70.4 to 75.6 gives Bottom 60 and
                    // Top 86; because the minimum is at least 10 here, Bottom cannot fall below 0.
                    chartData.GraphBounds.Top = (float)Math.Round(weightValues.Max()) + 10;
                    chartData.GraphBounds.Bottom = (float)Math.Round(weightValues.Min()) - 10;
                }
            }
        }

        /// <summary>
        /// Handles the week blood pressure progress not available event
        /// </summary>
        /// <returns></returns>
        private bool IsWeekBloodPressureProgressNotAvailable()
        {
            // This only ever sets the no-data flag; BuildWeekBloodPressureStat clears it when data
            // exists.
            if (IsDataForWeekMissing(true))
            {
                IsWeekBloodPressureGraphNoData = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the chart blood pressure stat.
        /// </summary>
        /// <returns> The week blood pressure stat </returns>
        private ChartData BuildWeekBloodPressureStat()
        {
            ChartData weekBloodPressureStatsData = new ChartData();

            if (IsWeekBloodPressureProgressNotAvailable())
            {
                return weekBloodPressureStatsData;
            }
            IsWeekBloodPressureGraphNoData = false;
            // This call must come before the two reads below, because it refills
            // sameDateDictionary with this week's systolic and diastolic lists, which are then
            // looked up by key.
            weekBloodPressureStatsData = BuildWeekBloodPressureMeasurebyType();
            List<int> systolicValues = sameDateDictionary[BP_SYSTOLIC];
            List<int> diastolicValues = sameDateDictionary[BP_DIASTOLIC];

            weekBloodPressureStatsData.GraphBounds.Left = 0f;
            weekBloodPressureStatsData.GraphBounds.Right = 8f;

            // An empty list gives 0 for its bounds, and the fallbacks below treat 0 as no value.
            float systolicTop = systolicValues.Count > 0 ? systolicValues.Max() + GraphBoundsMargin : 0f;
            float systolicBottom = systolicValues.Count > 0 ? systolicValues.Min() - GraphBoundsMargin : 0f;
            float diastolicTop = diastolicValues.Count > 0 ? diastolicValues.Max() + GraphBoundsMargin : 0f;
            float diastolicBottom = diastolicValues.Count > 0 ? diastolicValues.Min() - GraphBoundsMargin : 0f;

            // Top comes from systolic and Bottom from diastolic; when one of them is 0 or below,
            // the other series is used instead, clamped at 0. For example, systolic 118 to 142 and
            // diastolic 76 to 91 give Top 142 + GraphBoundsMargin and Bottom 76 −
            // GraphBoundsMargin, and with no systolic values Top becomes 91 + GraphBoundsMargin.
            weekBloodPressureStatsData.GraphBounds.Top = systolicTop > 0 ? systolicTop : GetSafeZeroValue(diastolicTop);
            weekBloodPressureStatsData.GraphBounds.Bottom = diastolicBottom > 0 ? diastolicBottom : GetSafeZeroValue(systolicBottom);
            weekBloodPressureStatsData.YAxisMinors.Add(weekBloodPressureStatsData.GraphBounds.Bottom.ToString(CultureInfo.InvariantCulture));
            weekBloodPressureStatsData.YAxisMinors.Add(weekBloodPressureStatsData.GraphBounds.Top.ToString(CultureInfo.InvariantCulture));

            return weekBloodPressureStatsData;

        }

        /// <summary>
        /// Converts a negative value into zero.
        /// </summary>
        /// <param name="value">Number value</param>
        /// <returns>positive value</returns>
        private float GetSafeZeroValue(float value)
        {
            // Zero and negatives give 0; NaN also gives 0, since NaN > 0 is false.
            return value > 0 ? value : 0;
        }

        /// <summary>
        /// Collects the week systolic and diastolic values and their plot points.
        /// </summary>
        /// <returns> The week blood pressure plot data </returns>
        private ChartData BuildWeekBloodPressureMeasurebyType()
        {
            ChartData weekBloodPressureStatsData = new ChartData();
            List<int> systolicValues = new List<int>();
            List<int> diastolicValues = new List<int>();

            // Two passes go over the same readings: systolic values go to FirstGraphPlotData and
            // diastolic values to SecondGraphPlotData. A reading missing one value still adds the
            // other, so the two series can differ in length.
            foreach (var timeSeriesBloodPressureData in _bloodPressureData.ToList<BloodPressureMeasurementData>())
            {
                if (timeSeriesBloodPressureData?.Systolic != null && timeSeriesBloodPressureData.MeasurementTime.Date >= _displayedWeekStart.Date && timeSeriesBloodPressureData.MeasurementTime.Date <= _displayedWeekEnd.Date)
                {
                    systolicValues.Add(timeSeriesBloodPressureData.Systolic.Value);
                    weekBloodPressureStatsData.FirstGraphPlotData.Add(new GraphPointData(timeSeriesBloodPressureData.MeasurementTime.Subtract(_displayedWeekStart).Days + 1, (float)timeSeriesBloodPressureData.Systolic.Value));
                }
            }
            foreach (var timeSeriesBloodPressureData in _bloodPressureData.ToList<BloodPressureMeasurementData>())
            {
                if (timeSeriesBloodPressureData?.Diastolic != null && timeSeriesBloodPressureData.MeasurementTime.Date >= _displayedWeekStart.Date && timeSeriesBloodPressureData.MeasurementTime.Date <= _displayedWeekEnd.Date)
                {
                    diastolicValues.Add(timeSeriesBloodPressureData.Diastolic.Value);
                    weekBloodPressureStatsData.SecondGraphPlotData.Add(new GraphPointData(timeSeriesBloodPressureData.MeasurementTime.Subtract(_displayedWeekStart).Days + 1, (float)timeSeriesBloodPressureData.Diastolic.Value));
                }
            }

            // Clear must come first because Dictionary.Add throws on a key already present, and
            // this dictionary is reused on every build.
            sameDateDictionary.Clear();
            sameDateDictionary.Add(BP_SYSTOLIC, systolicValues);
            sameDateDictionary.Add(BP_DIASTOLIC, diastolicValues);

            return weekBloodPressureStatsData;
        }

        /// <summary>
        /// Creates the chart heart rate stat.
        /// </summary>
        /// <returns> The week heart rate stat </returns>
        private ChartData BuildWeekHeartRateStat()
        {
            ChartData weekHeartRateStatsData = new ChartData();
            if (IsDataForWeekMissing(false))
            {
                IsWeekHeartRateGraphNoData = true;
                return weekHeartRateStatsData;
            }
            IsWeekHeartRateGraphNoData = false;
            List<int> heartRateValues = new List<int>();

            // Pulse values come from the blood pressure records, filtered to the displayed week by
            // date as above.
            foreach (var timeSeriesBloodPressureData in _bloodPressureData.ToList<BloodPressureMeasurementData>())
            {
                if (timeSeriesBloodPressureData?.Pulse != null && timeSeriesBloodPressureData.MeasurementTime.Date >= _displayedWeekStart.Date && timeSeriesBloodPressureData.MeasurementTime.Date <= _displayedWeekEnd.Date)
                {
                    weekHeartRateStatsData.FirstGraphPlotData.Add(new GraphPointData(timeSeriesBloodPressureData.MeasurementTime.Subtract(_displayedWeekStart).Days + 1, (float)timeSeriesBloodPressureData.Pulse.Value));
                    heartRateValues.Add(timeSeriesBloodPressureData.Pulse.Value);
                }
            }

            weekHeartRateStatsData.GraphBounds.Left = 0f;
            weekHeartRateStatsData.GraphBounds.Right = 8f;
            // The bounds are the pulse extremes widened by GraphBoundsMargin, or 0 and 0 when no
            // pulse was found.
            weekHeartRateStatsData.GraphBounds.Top = heartRateValues.Count > 0 ? (float)heartRateValues.Max() + GraphBoundsMargin : 0;
            weekHeartRateStatsData.GraphBounds.Bottom = heartRateValues.Count > 0 ? (float)heartRateValues.Min() - GraphBoundsMargin : 0;
            weekHeartRateStatsData.YAxisMinors.Add(weekHeartRateStatsData.GraphBounds.Bottom.ToString(CultureInfo.InvariantCulture));
            weekHeartRateStatsData.YAxisMinors.Add(weekHeartRateStatsData.GraphBounds.Top.ToString(CultureInfo.InvariantCulture));
            return weekHeartRateStatsData;
        }

        /// <summary>
        /// Creats the data array for plotting the symptom graph based on
        /// symptom count retrieved from DB and start and endDate.
        /// </summary>
        private void BuildWeekSymptomStat()
        {
            // The date drops the time of day, so the loop steps through whole calendar days up to
            // _displayedWeekEnd inclusive and gives one flag per day, seven for a full week.
            DateTime date = new DateTime(_displayedWeekStart.Year, _displayedWeekStart.Month, _displayedWeekStart.Day);
            List<SymptomCountPerDay> symptomCountDb = _symptomJournalDataService.GetSymptomDataCount(_displayedWeekStart.Date, _displayedWeekEnd.Date);
            List<bool> symptomData = new List<bool>();

            while (date.Date <= _displayedWeekEnd.Date)
            {
                // A day is flagged when any returned count has the same day of month; the month is
                // not compared.
                if (symptomCountDb.Any((symptom) => symptom.date.Day == date.Day))
                {
                    symptomData.Add(true);
                }
                else
                {
                    symptomData.Add(false);
                }
                date = date.AddDays(1);

            }

            // The no-data flag is set only when no day in the week is flagged.
            if (!symptomData.Contains(true))
            {
                IsWeekSymptomGraphNoData = true;
            }
            else
            {
                IsWeekSymptomGraphNoData = false;
            }

            WeekSymptomData = symptomData;
        }

        /// <summary>
        /// Display Previous Month Button Enable or not
        /// </summary>
        public bool PreviousMonthButtonEnable
        {
            get => _isPreviousMonthButtonEnable;
            set => SetProperty(ref _isPreviousMonthButtonEnable, value);
        }

        /// <summary>
        /// Indicates Next Previous Month Button Enable or not
        /// </summary>
        public bool NextMonthButtonEnable
        {
            get => _isNextMonthButtonEnable;
            set
            {
                this.SetProperty(ref _isNextMonthButtonEnable, value);
            }
        }

        /// <summary>
        /// Month graph header bounds
        /// </summary>
        public ChartBounds MonthWeightGraphBounds
        {
            get => _monthGraphDataRange;
            set
            {
                this.SetProperty(ref _monthGraphDataRange, value);
            }
        }

        /// <summary>
        /// Gets or sets the x axes minor.
        /// </summary>
        /// <value>The x axes minors.</value>
        public List<string> MonthXAxisMinors
        {
            get => _monthGraphXAxisLabels; set
            {
                this.SetProperty(ref _monthGraphXAxisLabels, value);
            }
        }

        /// <summary>
        /// Gets or sets the weight Y axes minor.
        /// </summary>
        /// <value>The weight Y axes minors.</value>
        public List<string> MonthWeightYAxisMinors
        {
            get => _monthWeightYAxisMinors;
            set
            {
                this.SetProperty(ref _monthWeightYAxisMinors, value);
            }
        }

        /// <summary>
        /// Gets or sets first graph plot weight's month data.
        /// </summary>
        /// <value>The first graph plot weight data.</value>
        public List<GraphPointData> MonthWeightFirstGraphPlotData
        {
            get => _monthGraphBarDataCollection;
            set
            {
                this.SetProperty(ref _monthGraphBarDataCollection, value);
            }
        }

        /// <summary>
        /// To Initialize the statistics data for Symptoms, Weight, Blood Pressure and Heart Rate monthly view.
        /// </summary>
        private void InitializeMonthlyData()
        {
            this.ShowNoProgressGraph();
            // The reading lists are replaced with empty ones before the following calls, so
            // nothing from an earlier load remains in them; BuildWeekSymptomStat reads the symptom
            // service directly rather than these lists.
            _weightMeasurementDataWithVariance = new List<WeightMeasurementDataWithVariance>();
            _bloodPressureData = new List<BloodPressureMeasurementData>();
            BuildWeekSymptomStat();
            PopWeightBPHRDataForGraph();
            UpdatePreviousNextButtonEnabled();
            PopulateWeekChartData();
        }
    }
}
