using System;
using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.ActiveMovement.LinqII;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.HeartRate;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response
{
    /// <summary>
    /// Heart rate over a date range: the averages of the range and one entry per day.
    /// </summary>
    public class HeartRateResponse
    {
        public AverageHeartRate AverageHeartRateOverRange { get; set; }

        public List<HeartRateData> HeartRateData { get; set; }
    }

    /// <summary>
    /// Active movement over a date range: the average of the range and one entry per day.
    /// </summary>
    public class LinqIIActiveMovementResponse
    {
        public TimeSpan? AverageActivityOverRange { get; set; }

        public List<ActivityMovementData> ActivityData { get; set; }
    }

    /// <summary>
    /// The dates of the transmissions in a date range.
    /// </summary>
    public class TransmissionsLogResponse
    {
        public List<DateTime> TransmissionDates { get; set; }
    }
}
