/*
 * Turns a heart-rate response into the data of a two-line chart for a week or a month. It starts
 * from the empty chart that `GetEmptyGraphData` builds, with the default 40 to 120 axis and the
 * period's X texts. It then fills one point per position for the daytime line and one for the
 * night-time line, reading each position's calendar date from the response. The Y axis only widens
 * when real values fall outside it. Its bounds are rounded outward to steps of ten.
 */
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.HeartRate;

namespace Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService
{
    /// <summary>
    /// Shapes the heart rate of a week or a month for the heart-rate chart, as ActiveMovementUiService
    /// does for active movement: a point a day of the period for the daytime (first line) and the
    /// night-time (second line) averages; a day without a value is a point without data. The Y axis
    /// spans the values in steps of ten, 40 to 120 bpm when there are none.
    /// </summary>
    public class HeartRateUiService
    {
        /// <summary>
        /// Y bounds are rounded outward to multiples of this step: a lowest value of 57 gives 50,
        /// and a highest value of 93 gives 100.
        /// </summary>
        private const double yAxisStep = 10;

        public LinearGraphData GetHeartRateUIDataFromResponse(ActivePdsSection pdsSection, HeartRateResponse heartRateResponse, DateTime startDate, DateTime endDate)
        {
            // Starting from the empty chart means the default axis, units and texts stand whenever
            // the response has no usable values.
            var graphData = GetEmptyGraphData(pdsSection, startDate, endDate);
            // A null response or a null list leaves no days, so every point comes out as a point
            // without data.
            var days = heartRateResponse?.HeartRateData ?? new();
            // Builds one point for each position from 0 up to, but not including, XAxisMaxValue.
            // The selector picks the daytime or the night-time average of the matching day.
            List<GraphPointInfo> Points(Func<AverageHeartRate, int?> value) =>
                Enumerable.Range(0, graphData.XAxisMaxValue).Select(position =>
                {
                    var date = startDate.Date.AddDays(position);
                    // Days are matched on the calendar date only. If several entries share a date,
                    // the first one in the response wins.
                    var average = days.FirstOrDefault(day => day.Key.Date == date)?.Value;
                    var dayValue = average == null ? null : value(average);
                    // A missing value is plotted as 0 with IsDataExists false, so anything reading
                    // the points must check the flag rather than the value.
                    return new GraphPointInfo { Position = position, ActivityDate = date, ActivityData = dayValue ?? 0, IsDataExists = dayValue.HasValue };
                }).ToList();
            graphData.FirstLinearGraphData = Points(average => average.AverageDayHeartRate);
            graphData.SecondLinearGraphData = Points(average => average.AverageNightHeartRate);
            // Only real values count toward the axis. Including the placeholder zeros would always
            // pull the minimum down to 0.
            var values = graphData.FirstLinearGraphData.Concat(graphData.SecondLinearGraphData).Where(point => point.IsDataExists).Select(point => point.ActivityData).ToList();
            if (values.Count > 0)
            {
                // Min and Max against the defaults make the axis only widen. Values 35 to 128 give
                // floor(3.5)*10 = 30 and ceil(12.8)*10 = 130, so the axis is 30 to 130. Values 60
                // to 90 keep 40 to 120.
                graphData.YAxisMinValue = Math.Min(graphData.YAxisMinValue, Math.Floor(values.Min() / yAxisStep) * yAxisStep);
                graphData.YAxisMaxValue = Math.Max(graphData.YAxisMaxValue, Math.Ceiling(values.Max() / yAxisStep) * yAxisStep);
                // The texts are rebuilt because either bound may have changed above.
                graphData.YAxisTexts = YAxisTexts(graphData.YAxisMinValue, graphData.YAxisMaxValue);
            }

            return graphData;
        }

        public LinearGraphData GetEmptyGraphData(ActivePdsSection pdsSection, DateTime startDate, DateTime endDate)
        {
            var graphData = new LinearGraphData
            {
                XAxisMinDate = startDate.Date,
                XAxisMaxDate = endDate.Date,
                YAxisMinValue = 40,
                YAxisMaxValue = 120,
                YAxisUnit = TranslateExtensionForViewModel.Localize(Constants.AverageBpmTrendUnitResourceKey),
                FirstLinearGraphData = new List<GraphPointInfo>(),
                SecondLinearGraphData = new List<GraphPointInfo>(),
            };
            // Only WEEK gets the week texts; every other section gets the month texts.
            graphData.XAxisTexts = pdsSection == ActivePdsSection.WEEK ? ActiveMovementUiService.GetWeekXAxisTexts(startDate.Date, endDate.Date) : ActiveMovementUiService.GetMonthXAxisTexts(startDate.Date, endDate.Date);
            graphData.YAxisTexts = YAxisTexts(graphData.YAxisMinValue, graphData.YAxisMaxValue);
            return graphData;
        }

        private static List<string> YAxisTexts(double minimum, double maximum)
        {
            // Texts run from top to bottom: maximum, midpoint, minimum. With 40 and 120 this gives
            // "120", "80" and "40". ToString uses the current culture.
            return new List<string> { maximum.ToString(), ((minimum + maximum) / 2).ToString(), minimum.ToString() };
        }
    }
}
