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
            var tempMonth = 0;
            var xAxis = new List<string>();
            xAxis.Add(TranslateExtensionForViewModel.ToUpper(a8nfmw863eobdig.ToString(TranslateExtensionForViewModel.Localize(TranslationKeys.Common_PellaRelDateFormatEEE), (IFormatProvider)ApplyCultureInfo())));

            tempMonth = a8nfmw863eobdig.Month;
            DateTime tmpDate = a8nfmw863eobdig.AddDays(1);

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

            if (IsWeekWeightProgressNotAvailable())
            {
                IsWeekWeightGraphNoData = true;
                return weekWeightStatsData;
            }
            else
            {
                IsWeekWeightGraphNoData = false;
            }

            List<float> weightValues = new List<float>();

            foreach (var timeSeriesWeightData in ya2rq4qzpcjntnxq.ToList<WeightMeasurementDataWithVariance>())
            {
                if (timeSeriesWeightData?.WeightAsPerSettings != null && (timeSeriesWeightData.MeasurementTime.Date >= a8nfmw863eobdig.Date && timeSeriesWeightData.MeasurementTime.Date <= o4u8kp411ek80.Date))
                {
                    weekWeightStatsData.FirstGraphPlotData.Add(new GraphPointData(timeSeriesWeightData.MeasurementTime.Subtract(a8nfmw863eobdig).Days + 1, (float)timeSeriesWeightData.WeightAsPerSettings.Value, BuildWeightGraphYAxisVariance(timeSeriesWeightData)));
                    weightValues.Add((float)timeSeriesWeightData.WeightAsPerSettings.Value);
                }
            }

            weekWeightStatsData.GraphBounds.Left = 0f;
            weekWeightStatsData.GraphBounds.Right = 8f;
            weekWeightStatsData.GraphBounds.Top = 0f;
            weekWeightStatsData.GraphBounds.Bottom = 0f;

            UpdateGraphBounds(weekWeightStatsData, weightValues);

            weekWeightStatsData.YAxisMinors.Add(weekWeightStatsData.GraphBounds.Bottom.ToString(CultureInfo.InvariantCulture));
            weekWeightStatsData.YAxisMinors.Add(weekWeightStatsData.GraphBounds.Top.ToString(CultureInfo.InvariantCulture));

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
            if (IsWeekMeasurementProgressNotAvailable(true))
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
            weekBloodPressureStatsData = BuildWeekBloodPressureMeasurebyType();
            List<int> systolicValues = aj09u6jd6ep0c4k5jrupk[BP_SYSTOLIC];
            List<int> diastolicValues = aj09u6jd6ep0c4k5jrupk[BP_DIASTOLIC];

            weekBloodPressureStatsData.GraphBounds.Left = 0f;
            weekBloodPressureStatsData.GraphBounds.Right = 8f;

            float systolicTop = systolicValues.Count > 0 ? systolicValues.Max() + amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0f;
            float systolicBottom = systolicValues.Count > 0 ? systolicValues.Min() - amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0f;
            float diastolicTop = diastolicValues.Count > 0 ? diastolicValues.Max() + amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0f;
            float diastolicBottom = diastolicValues.Count > 0 ? diastolicValues.Min() - amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0f;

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

            foreach (var timeSeriesBloodPressureData in rlgzt2j5iu00nm2874a8dvu.ToList<BloodPressureMeasurementData>())
            {
                if (timeSeriesBloodPressureData?.Systolic != null && timeSeriesBloodPressureData.MeasurementTime.Date >= a8nfmw863eobdig.Date && timeSeriesBloodPressureData.MeasurementTime.Date <= o4u8kp411ek80.Date)
                {
                    systolicValues.Add(timeSeriesBloodPressureData.Systolic.Value);
                    weekBloodPressureStatsData.FirstGraphPlotData.Add(new GraphPointData(timeSeriesBloodPressureData.MeasurementTime.Subtract(a8nfmw863eobdig).Days + 1, (float)timeSeriesBloodPressureData.Systolic.Value));
                }
            }
            foreach (var timeSeriesBloodPressureData in rlgzt2j5iu00nm2874a8dvu.ToList<BloodPressureMeasurementData>())
            {
                if (timeSeriesBloodPressureData?.Diastolic != null && timeSeriesBloodPressureData.MeasurementTime.Date >= a8nfmw863eobdig.Date && timeSeriesBloodPressureData.MeasurementTime.Date <= o4u8kp411ek80.Date)
                {
                    diastolicValues.Add(timeSeriesBloodPressureData.Diastolic.Value);
                    weekBloodPressureStatsData.SecondGraphPlotData.Add(new GraphPointData(timeSeriesBloodPressureData.MeasurementTime.Subtract(a8nfmw863eobdig).Days + 1, (float)timeSeriesBloodPressureData.Diastolic.Value));
                }
            }

            aj09u6jd6ep0c4k5jrupk.Clear();
            aj09u6jd6ep0c4k5jrupk.Add(BP_SYSTOLIC, systolicValues);
            aj09u6jd6ep0c4k5jrupk.Add(BP_DIASTOLIC, diastolicValues);

            return weekBloodPressureStatsData;
        }

        /// <summary>
        /// Creates the chart heart rate stat.
        /// </summary>
        /// <returns> The week heart rate stat </returns>
        private ChartData BuildWeekHeartRateStat()
        {
            ChartData weekHeartRateStatsData = new ChartData();
            if (IsWeekMeasurementProgressNotAvailable(false))
            {
                IsWeekHeartRateGraphNoData = true;
                return weekHeartRateStatsData;
            }
            IsWeekHeartRateGraphNoData = false;
            List<int> heartRateValues = new List<int>();

            foreach (var timeSeriesBloodPressureData in rlgzt2j5iu00nm2874a8dvu.ToList<BloodPressureMeasurementData>())
            {
                if (timeSeriesBloodPressureData?.Pulse != null && timeSeriesBloodPressureData.MeasurementTime.Date >= a8nfmw863eobdig.Date && timeSeriesBloodPressureData.MeasurementTime.Date <= o4u8kp411ek80.Date)
                {
                    weekHeartRateStatsData.FirstGraphPlotData.Add(new GraphPointData(timeSeriesBloodPressureData.MeasurementTime.Subtract(a8nfmw863eobdig).Days + 1, (float)timeSeriesBloodPressureData.Pulse.Value));
                    heartRateValues.Add(timeSeriesBloodPressureData.Pulse.Value);
                }
            }

            weekHeartRateStatsData.GraphBounds.Left = 0f;
            weekHeartRateStatsData.GraphBounds.Right = 8f;
            weekHeartRateStatsData.GraphBounds.Top = heartRateValues.Count > 0 ? (float)heartRateValues.Max() + amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0;
            weekHeartRateStatsData.GraphBounds.Bottom = heartRateValues.Count > 0 ? (float)heartRateValues.Min() - amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0;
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
            DateTime date = new DateTime(a8nfmw863eobdig.Year, a8nfmw863eobdig.Month, a8nfmw863eobdig.Day);
            List<SymptomCountPerDay> symptomCountDb = y2kx9lw7lzg6qf5lm3sq1oohpsq.GetSymptomDataCount(a8nfmw863eobdig.Date, o4u8kp411ek80.Date);
            List<bool> symptomData = new List<bool>();

            while (date.Date <= o4u8kp411ek80.Date)
            {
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
            get => kkjxb46fjil9pajvwa4flcy0kkj;
            set => SetProperty(ref kkjxb46fjil9pajvwa4flcy0kkj, value);
        }

        /// <summary>
        /// Indicates Next Previous Month Button Enable or not
        /// </summary>
        public bool NextMonthButtonEnable
        {
            get => qt03lzfaff1azsqzhbdb7u1;
            set
            {
                this.SetProperty(ref qt03lzfaff1azsqzhbdb7u1, value);
            }
        }

        /// <summary>
        /// Month graph header bounds
        /// </summary>
        public ChartBounds MonthWeightGraphBounds
        {
            get => fy3agekd48xo4wb8bn20u3lh;
            set
            {
                this.SetProperty(ref fy3agekd48xo4wb8bn20u3lh, value);
            }
        }

        /// <summary>
        /// Gets or sets the x axes minor.
        /// </summary>
        /// <value>The x axes minors.</value>
        public List<string> MonthXAxisMinors
        {
            get => x96xv1ks5hc5k30z1m; set
            {
                this.SetProperty(ref x96xv1ks5hc5k30z1m, value);
            }
        }

        /// <summary>
        /// Gets or sets the weight Y axes minor.
        /// </summary>
        /// <value>The weight Y axes minors.</value>
        public List<string> MonthWeightYAxisMinors
        {
            get => s44cls2cyiq9xp_bavn54vwg;
            set
            {
                this.SetProperty(ref s44cls2cyiq9xp_bavn54vwg, value);
            }
        }

        /// <summary>
        /// Gets or sets first graph plot weight's month data.
        /// </summary>
        /// <value>The first graph plot weight data.</value>
        public List<GraphPointData> MonthWeightFirstGraphPlotData
        {
            get => n_nmiq_138ujy2wf13v629ul2t9ed14;
            set
            {
                this.SetProperty(ref n_nmiq_138ujy2wf13v629ul2t9ed14, value);
            }
        }

        /// <summary>
        /// To Initialize the statistics data for Symptoms, Weight, Blood Pressure and Heart Rate monthly view.
        /// </summary>
        private void InitializeMonthlyData()
        {
            this.ShowNoProgressGraph();
            ya2rq4qzpcjntnxq = new List<WeightMeasurementDataWithVariance>();
            rlgzt2j5iu00nm2874a8dvu = new List<BloodPressureMeasurementData>();
            BuildWeekSymptomStat();
            PopWeightBPHRDataForGraph();
            SetGraphHeaderBoundsFromXData();
            SetGraphDataForWeightBloodPressureAndHeartRate();
        }
    }
}
