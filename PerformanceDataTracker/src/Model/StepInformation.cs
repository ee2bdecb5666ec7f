/*
 * Describes one timed step of a transaction as an SQLite row keyed by EventId and tied to its
 * transaction by TransactionId. Equality and hashing use only EventId.
 */
using SQLite;
using System;

namespace PerformanceDataTracker.Model
{
    public class StepInformation
    {
        [PrimaryKey]
        public string EventId { get; set; }

        public string EventName { get; set; }
        public DateTime EventStartTime { get; set; }
        public DateTime EventEndTime { get; set; }
        public Guid TransactionId { get; set; }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var tag = obj as StepInformation;
            if (tag == null)
                return false;
            return tag.EventId == EventId;
        }

        public override int GetHashCode()
        {
            // A null EventId hashes to 0, and two steps with null ids compare equal.
            return EventId?.GetHashCode() ?? 0;
        }
    }
}
