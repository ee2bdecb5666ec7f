using System;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.HeartRate
{
    public class AverageHeartRate
    {
        public int? AverageDayHeartRate { get; set; }

        public int? AverageNightHeartRate { get; set; }
    }

    /// <summary>
    /// The average heart rate of one day.
    /// </summary>
    public class HeartRateData
    {
        public DateTime Key { get; set; }

        public AverageHeartRate Value { get; set; }
    }
}
