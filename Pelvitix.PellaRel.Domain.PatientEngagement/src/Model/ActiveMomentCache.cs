/*
 * SQLite row caching one active movement response per date range, holding the averaged active
 * time, the activity data as JSON, and the flag used for the 24-hour purge.
 */
using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Model
{
    public class ActiveMomentCache
    {
        [PrimaryKey, AutoIncrement]
        public int Key { get; set; }

        public DateTime AverageSampleStartDate { get; set; }

        public DateTime AverageSampleEndDate { get; set; }

        public bool IsDataToBeDeleted { get; set; }

        public TimeSpan? ActiveMovementTime { get; set; }

        public DateTime CreatedAtUtc { get; set; }

        public string ActiveMovementDataJson { get; set; }
    }
}
