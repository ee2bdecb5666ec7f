using System;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.ActiveMovement.LinqII
{
    /// <summary>
    /// The active time of one day.
    /// </summary>
    public class ActivityMovementData
    {
        public DateTime Key { get; set; }

        public TimeSpan? Value { get; set; }
    }
}
