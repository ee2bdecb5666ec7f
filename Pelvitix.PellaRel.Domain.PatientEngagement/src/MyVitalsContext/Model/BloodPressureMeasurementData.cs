using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model
{
    /// <summary>
    /// A blood pressure the patient entered (mmHg), with the pulse (beats per minute) if given.
    /// </summary>
    public class BloodPressureMeasurementData
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime MeasurementTime { get; set; }

        public int? Systolic { get; set; }

        public int? Diastolic { get; set; }

        public int? Pulse { get; set; }
    }
}
