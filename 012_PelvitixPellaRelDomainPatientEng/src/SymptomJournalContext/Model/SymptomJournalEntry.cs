using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model
{
    /// <summary>
    /// An entry of the patient's symptom journal: when it was written.
    /// </summary>
    public class SymptomJournalEntry
    {
        [PrimaryKey]
        public string Id { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
