using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model
{
    /// <summary>
    /// A weight the patient entered, in kilograms.
    /// </summary>
    public class WeightMeasurementData
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime MeasurementTime { get; set; }

        public float? Weight { get; set; }
    }

    /// <summary>
    /// The weight of a day as the charts show it: in kilograms and in the unit of the settings,
    /// with its change since the day before and since a week before, and how each change stands
    /// against the settings' limits.
    /// </summary>
    public class WeightMeasurementDataWithVariance
    {
        public DateTime MeasurementTime { get; set; }

        public float? Weight { get; set; }

        public float? WeightAsPerSettings { get; set; }

        public string VarianceSinceYesterday { get; set; }

        public string VarianceSinceLastWeek { get; set; }

        public StatisticalFlag VarianceYesterdayStatus { get; set; }

        public StatisticalFlag VarianceLastWeekStatus { get; set; }
    }
}
