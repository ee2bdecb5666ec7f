/*
 * Turns an active-movement response into bar-graph data for a date range.
 * GetActiveMovementUIDataFromResponse first builds an empty graph whose axes depend only on the
 * section and the dates. Then, when the response carries activity data, it widens the Y axis if
 * any day exceeds six hours and adds bars for the days that have entries. The two label helpers
 * step a date from start to end inclusive, one day or seven days at a time, and format each date
 * with a localized pattern and the culture from DateTimeExtension.
 */
using Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.ActiveMovement.LinqII;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;

namespace Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService
{
    public class ActiveMovementUiService
    {
        /// <summary>
        /// Default top of the Y axis in hours. It also stands in for entries with no value when
        /// finding the largest day, so those entries never raise the axis.
        /// </summary>
        private const double maximumYAxisValue = 6;

        public BarGraphData GetActiveMovementUIDataFromResponse(ActivePdsSection pdsSection, LinqIIActiveMovementResponse activeMovementResponse, DateTime startDate, DateTime endDate)
        {
            var activeMovementGraphData = GetEmptyGraphData(pdsSection, startDate, endDate);

            // With no response or no activity data, the empty graph is returned unchanged.
            if (activeMovementResponse?.ActivityData != null)
            {
                // Must run before the bars are built, because it may raise YAxisMaxValue, which
                // then sets the height of placeholder bars.
                UpdateAndFindYAxisMaxData(activeMovementResponse, activeMovementGraphData);
                activeMovementGraphData.ListOfBarData = GetGraphDataInformation(activeMovementResponse, startDate, endDate, activeMovementGraphData.YAxisMaxValue);
            }

            return activeMovementGraphData;
        }

        public BarGraphData GetEmptyGraphData(ActivePdsSection pdsSection, DateTime startDate, DateTime endDate)
        {
            int activitySpan = endDate.Subtract(startDate).Days;
            var response = new BarGraphData();
            // Days to step back so that a non-MONTH axis spans 35 days inclusive. For a 7-day
            // range (span 6) this gives 35-6-1=28, so the axis runs from startDate-28 to endDate,
            // which is 35 days.
            int fiveWeeksActiveMovementDays = 35 - activitySpan - 1;
            response.XAxisMinDate = pdsSection == ActivePdsSection.MONTH ? startDate : startDate.AddDays(-fiveWeeksActiveMovementDays);
            response.XAxisMaxDate = endDate;
            // MONTH gets one label per day of the range. Other sections get a label every 7 days
            // across the widened axis, which gives five labels for a 35-day axis.
            response.XAxisTexts = pdsSection == ActivePdsSection.MONTH ? GetWeekXAxisTexts(startDate, endDate) : GetMonthXAxisTexts(response.XAxisMinDate, response.XAxisMaxDate);
            response.YAxisTexts = new List<string>
            {
                ActiveMovementConstants.ActivityDurationHours,
                ActiveMovementConstants.Three,
                ActiveMovementConstants.One,
                ActiveMovementConstants.Zero
            };
            response.YAxisMaxValue = maximumYAxisValue;
            response.YAxisMinValue = 0;
            response.YAxisUnit = TranslateExtensionForViewModel.Localize(ActiveMovementConstants.Empty);
            return response;
        }

        private void UpdateAndFindYAxisMaxData(LinqIIActiveMovementResponse response, BarGraphData activeMovementGraphData)
        {
            if (response.ActivityData.Any())
            {
                // Largest day in hours. Null values count as 6, so they cannot trigger rescaling.
                var maximumActivityValue = response.ActivityData.Max(x => x.Value?.TotalHours ?? maximumYAxisValue);
                if (maximumActivityValue > 6)
                {
                    // Rounds up to whole hours, then up to a multiple of 3: 7.2 becomes 8 and then
                    // 9, and 13.1 becomes 14 and then 15.
                    var maximumYAxisData = (Math.Ceiling(Math.Ceiling(maximumActivityValue) / 3)) * 3;
                    activeMovementGraphData.YAxisMaxValue = maximumYAxisData;
                    // Replaces the default labels with four numeric ones from top to bottom; for a
                    // top of 9 they are 9, 6, 3 and 0.
                    activeMovementGraphData.YAxisTexts = new List<string>();
                    activeMovementGraphData.YAxisTexts.Add(((int)maximumYAxisData).ToString());
                    activeMovementGraphData.YAxisTexts.Add(((int)(maximumYAxisData / 1.5)).ToString());
                    activeMovementGraphData.YAxisTexts.Add(((int)(maximumYAxisData / 3)).ToString());
                    activeMovementGraphData.YAxisTexts.Add(ActiveMovementConstants.Zero);
                }
            }
        }

        internal static List<string> GetWeekXAxisTexts(DateTime startDate, DateTime endDate)
        {
            var XAxisPoints = new List<string>();
            DateTime date = startDate;
            while (date <= endDate)
            {
                XAxisPoints.Add(date.ToString(TranslateExtensionForViewModel.Localize(ActiveMovementConstants.DateFormat), DateTimeExtension.ApplyCultureInfo()));
                date = date.AddDays(1);
            }
            return XAxisPoints;
        }

        internal static List<string> GetMonthXAxisTexts(DateTime startDate, DateTime endDate)
        {
            var XAxisPoints = new List<string>();
            DateTime date = startDate;
            while (date <= endDate)
            {
                XAxisPoints.Add(date.ToString(TranslateExtensionForViewModel.Localize(ActiveMovementConstants.DateAndMonthFormat), DateTimeExtension.ApplyCultureInfo()));
                date = date.AddDays(7);
            }

            return XAxisPoints;
        }

        private List<BarData> GetGraphDataInformation(LinqIIActiveMovementResponse response, DateTime startDate, DateTime endDate, double activityMaxValue)
        {
            var barData = new List<BarData>();
            // The caller has already checked that ActivityData is not null before this sort runs.
            List<ActivityMovementData> activeMovement = response.ActivityData.OrderBy(x => x.Key).ToList();
            if (response.ActivityData != null && response.ActivityData.Any())
            {
                // Bars cover only startDate to endDate, not the earlier start of the widened X
                // axis.
                DateTime date = startDate;
                while (date <= endDate)
                {
                    // Matches by calendar date only. If several entries fall on one day, the one
                    // with the earliest Key after sorting wins, and a day with no entry gets no
                    // bar at all.
                    var activeMovementData = activeMovement.FirstOrDefault(x => x.Key.Date == date.Date);
                    if (activeMovementData != null)
                    {
                        if (activeMovementData.Value.HasValue)
                        {
                            // Seconds and smaller parts are dropped; days, hours and minutes are
                            // kept.
                            BarData activityData = new()
                            {
                                ActivityDate = date.Date,
                                ActivityData = new TimeSpan(activeMovementData.Value.Value.Days, activeMovementData.Value.Value.Hours, activeMovementData.Value.Value.Minutes, 0),
                                IsDataExists = true
                            };
                            barData.Add(activityData);
                        }
                        else
                        {
                            // An entry with no value becomes a full-height placeholder at the axis
                            // top, truncated to whole hours and flagged with IsDataExists false.
                            BarData activityData = new()
                            {
                                ActivityDate = date.Date,
                                ActivityData = new TimeSpan((int)activityMaxValue, 0, 0),
                                IsDataExists = false
                            };
                            barData.Add(activityData);
                        }
                    }

                    date = date.AddDays(1);
                }
            }

            return barData;
        }
    }
}
