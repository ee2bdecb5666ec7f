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
            int currentMonthNumber = 0;
            var listOfDates = new List<DateTime>();
            var finalDates = new List<string>();
            var endDate = this.iexmeyit833zys.Date;
            var weekDate = endDate.AddDays(-1);
            do
            {
                listOfDates.Add(weekDate);
                weekDate = weekDate.AddDays(-7);
            }
            while (weekDate >= this.b209zo5u7aoy3eel);
            listOfDates.Reverse();
            currentMonthNumber = listOfDates[0].Month;
            for (var index = 0; index < listOfDates.Count; index++)
            {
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

        private float CalculateMonthlyWeightAverageData(List<float> weightList)
        {
            if (this.yavbdw__spaow3apyb2dxcsehfjc0jpbp5d1qgiz())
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
            if (this.i7gvakrus_y313p68cbknt())
            {
                this.IsMonthWeightGraphNoData = true;
                return weightGraphData;
            }
            else
            {
                this.IsMonthWeightGraphNoData = false;
            }

            var yAxisWeightMinorsMonthly = new List<float>();
            foreach (var values in this.ttiprw9c04ttu232q.ToList())
            {
                if (values != null && values.WeightAsPerSettings != null)
                {
                    if (values.MeasurementTime.Date >= this.b209zo5u7aoy3eel.Date && values.MeasurementTime.Date <= this.iexmeyit833zys.Date)
                    {
                        weightGraphData.FirstGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.b209zo5u7aoy3eel).Days + 3.5), (float)values.WeightAsPerSettings, null));
                        yAxisWeightMinorsMonthly.Add((float)values.WeightAsPerSettings);
                    }

                }
            }
            // Left bound value for X-axis
            weightGraphData.GraphBounds.Left = 0;
            // Right bound value for X-axis
            weightGraphData.GraphBounds.Right = 36;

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
                if (yAxisWeightMinorsMonthly.Min() >= amml9z9wh93vh_7kdiqt9vs1j31uou3od_)
                {
                    //top value calculated from Weight data
                    topBound = (float)(Math.Round(yAxisWeightMinorsMonthly.Max()) + amml9z9wh93vh_7kdiqt9vs1j31uou3od_);
                    //Bottom value calculated from Weight data
                    bottomBound = (float)(Math.Round(yAxisWeightMinorsMonthly.Min()) - amml9z9wh93vh_7kdiqt9vs1j31uou3od_);
                }
                else
                {
                    topBound = (float)(Math.Round(yAxisWeightMinorsMonthly.Max()) + (amml9z9wh93vh_7kdiqt9vs1j31uou3od_ - Math.Round(yAxisWeightMinorsMonthly.Min())) + amml9z9wh93vh_7kdiqt9vs1j31uou3od_);
                    bottomBound = 0;

                }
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
            if (!this.yquaeln1fcxn9re0wt(true))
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

            foreach (var values in this.l3z40njflztq49a6u__by0lp.ToList())
            {
                if (values != null && values.Systolic != null && values.Diastolic != null)
                {
                    if (values.MeasurementTime.Date >= this.b209zo5u7aoy3eel.Date && values.MeasurementTime.Date <= this.iexmeyit833zys.Date)
                    {
                        bloodPressureGraphData.FirstGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.b209zo5u7aoy3eel).Days + 3.5), (float)values.Systolic, null));
                        bloodPressureGraphData.SecondGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.b209zo5u7aoy3eel).Days + 3.5), (float)values.Diastolic, null));
                        yAxisSystolicMinorsMonthly.Add((int)values.Systolic);
                        yAxisDiastolicMinorsMonthly.Add((int)values.Diastolic);
                    }

                }
            }
            // Left bound value for X-axis
            bloodPressureGraphData.GraphBounds.Left = 0;
            // Right bound value for X-axis
            bloodPressureGraphData.GraphBounds.Right = 36;
            float systolicTopMargin = yAxisSystolicMinorsMonthly.Count > 0 ? yAxisSystolicMinorsMonthly.Max() + amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0;
            float systolicBottomMargin = yAxisSystolicMinorsMonthly.Count > 0 ? yAxisSystolicMinorsMonthly.Min() - amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0;
            float diastolicTopMargin = yAxisDiastolicMinorsMonthly.Count > 0 ? yAxisDiastolicMinorsMonthly.Max() + amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0;
            float diastolicBottomMargin = yAxisDiastolicMinorsMonthly.Count > 0 ? yAxisDiastolicMinorsMonthly.Min() - amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0;
            //set TopBound from systolic bp, falling back to diastolic bp
            bloodPressureGraphData.GraphBounds.Top = CompareGraphTopBottomBoundValueAndReturnValue(systolicTopMargin, diastolicTopMargin);
            //set BottomBound from diastolic bp, falling back to systolic bp
            bloodPressureGraphData.GraphBounds.Bottom = CompareGraphTopBottomBoundValueAndReturnValue(diastolicBottomMargin, systolicBottomMargin);
            bloodPressureGraphData.YAxisMinors.Add(bloodPressureGraphData.GraphBounds.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            bloodPressureGraphData.YAxisMinors.Add(bloodPressureGraphData.GraphBounds.Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return bloodPressureGraphData;
        }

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
            if (this.yquaeln1fcxn9re0wt(false))
            {
                this.IsMonthHeartRateGraphNoData = true;
                return heartRateData;
            }
            else
            {
                this.IsMonthHeartRateGraphNoData = false;
            }

            var yAxisMinorsMonthlyHR = new List<int>();
            foreach (var values in this.l3z40njflztq49a6u__by0lp.ToList())
            {
                if (values != null && values.Pulse != null)
                {
                    if (values.MeasurementTime.Date >= this.b209zo5u7aoy3eel.Date && values.MeasurementTime.Date <= this.iexmeyit833zys.Date)
                    {
                        heartRateData.FirstGraphPlotData.Add(new GraphPointData((float)(values.MeasurementTime.Subtract(this.b209zo5u7aoy3eel).Days + 3.5), (float)values.Pulse, null));
                        yAxisMinorsMonthlyHR.Add((int)values.Pulse);
                    }

                }
            }
            heartRateData.GraphBounds.Left = 0;
            heartRateData.GraphBounds.Right = 36;

            heartRateData.GraphBounds.Top = (float)(yAxisMinorsMonthlyHR.Count > 0 ? yAxisMinorsMonthlyHR.Max() + amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0);
            heartRateData.GraphBounds.Bottom = (float)(yAxisMinorsMonthlyHR.Count > 0 ? yAxisMinorsMonthlyHR.Min() - amml9z9wh93vh_7kdiqt9vs1j31uou3od_ : 0);
            heartRateData.YAxisMinors.Add(heartRateData.GraphBounds.Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            heartRateData.YAxisMinors.Add(heartRateData.GraphBounds.Top.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return heartRateData;
        }

        private void GetMonthSymptomData()
        {
            //fetch symptom data for month or latest 28 days
            var endDate = new DateTime(this.iexmeyit833zys.Year, this.iexmeyit833zys.Month, this.iexmeyit833zys.Day);
            var startDate = endDate.AddDays(-6);

            var viewData = new List<bool>();

            //Fetch count of symptom records for the month
            var symptomDataHistory = this.y2kx9lw7lzg6qf5lm3sq1oohpsq.GetSymptomDataCount(this.b209zo5u7aoy3eel.Date, this.iexmeyit833zys.Date);

            //Calculate symptom data seven days wise
            while (endDate.Date >= this.b209zo5u7aoy3eel.Date)
            {
                if (!symptomDataHistory.Where(x => x.SymptomTotalCount > 0).Any())
                {
                    viewData.Add(false);
                }
                else
                {
                    viewData.Add(true);
                }

                startDate = startDate.AddDays(-7);
                endDate = endDate.AddDays(-7);

                if (startDate.Date < this.b209zo5u7aoy3eel.Date)
                {
                    startDate = this.b209zo5u7aoy3eel.Date;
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

            viewData.Reverse();

            MonthSymptomData = viewData;
        }

        private void FetchAndProcessDetailedData()
        {
            this.embahkdy5qekrlqpnn5qbamwz8lf2();
            this.ttiprw9c04ttu232q = new List<WeightMeasurementDataWithVariance>();
            this.l3z40njflztq49a6u__by0lp = new List<BloodPressureMeasurementData>();
            this.GetMonthSymptomData();
            this.pb1vxa0o5ht0lf4suoam();
            this.d6mn0s671znhazfu9y8kh1mz35n();
            this.fyvok9x_ym8924lrtcjvb_ja();
        }

        /// <summary>
        /// Dispose all
        /// </summary>
        /// <param name="disposing">Bool to dispose method</param>
        protected override void Dispose(bool disposing)
        {
            if (this.x5uwdfranu)
            {
                return;
            }

            if (disposing)
            {
                b1sbr72qw1htlzla7izvl892vdrgue9xvjm13ngwxp?.Dispose();
                cs_czi88kivuhr6sh9p9046rjxr0vcozobr?.Dispose();
            }

            this.x5uwdfranu = true;
            base.Dispose(disposing);
        }

        private async void FetchData()
        {
            await this.n04bgm4eqs71fw4_yxkrphpsryqp();
        }
    }
}
