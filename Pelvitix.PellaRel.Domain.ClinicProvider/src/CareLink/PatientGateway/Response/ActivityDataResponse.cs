using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response
{
    /// <summary>
    /// The patient's physical activity of the most recent day, week and month.
    /// </summary>
    public class ActivityDataResponse
    {
        public DayActivityData MostRecentDayData { get; set; }

        public AggregateActivityData MostRecentWeekData { get; set; }

        public AggregateActivityData MostRecentMonthData { get; set; }
    }
}
