/*
 * SQLite row caching one heart rate response per date range, holding day and night averages, the
 * sample data as JSON, and the flag used for the 24-hour purge.
 */
using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Model
{
    public class HeartRateCache
    {
        [PrimaryKey, AutoIncrement]
        public int Key { get; set; }

        public DateTime AverageSampleStartDate { get; set; }

        public DateTime AverageSampleEndDate { get; set; }

        public bool IsDataToBeDeleted { get; set; }

        public int? DayTimeAverage { get; set; }

        public int? NightTimeAverage { get; set; }

        public DateTime CreatedAtUtc { get; set; }

        public string HeartRateDataJson { get; set; }
    }
}
