using System;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData
{
    /// <summary>
    /// The active time of the most recent day, and its change from the day before.
    /// </summary>
    public class DayActivityData
    {
        public TimeSpan? AverageActivity { get; set; }

        public TimeSpan? ActivityDifference { get; set; }
    }

    /// <summary>
    /// The average active time of a period and the active time of each of its days.
    /// </summary>
    public class AggregateActivityData
    {
        public TimeSpan? AverageActivity { get; set; }

        public List<KeyValuePair<DateTime, TimeSpan?>> ActivityData { get; set; }
    }
}
