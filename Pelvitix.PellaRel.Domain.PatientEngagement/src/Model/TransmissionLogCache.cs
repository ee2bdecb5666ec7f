/*
 * SQLite row caching the transmission dates of one date range as JSON, with the flag and creation
 * time used for the 24-hour purge.
 */
using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Model
{
    public class TransmissionLogCache
    {
        [PrimaryKey, AutoIncrement]
        public int Key { get; set; }

        public DateTime TransmissionLogStartDate { get; set; }

        public DateTime TransmissionLogEndDate { get; set; }

        public bool IsDataToBeDeleted { get; set; }

        public DateTime CreatedAtUtc { get; set; }

        public string TransmissionLogDateListJson { get; set; }
    }
}
