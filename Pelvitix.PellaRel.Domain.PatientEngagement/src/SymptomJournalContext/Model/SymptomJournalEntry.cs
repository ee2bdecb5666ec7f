using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model
{
    /// <summary>
    /// One saved entry of the symptom journal: the symptoms (a JSON list of names), when they
    /// happened, the patient's notes and when the entry was saved.
    /// </summary>
    public class SymptomJournalEntry
    {
        [PrimaryKey]
        public int Id { get; set; }

        public DateTime Timestamp { get; set; }

        public string SymptomsJson { get; set; }

        public string AdditionalNotes { get; set; }

        public DateTime ApproximateSymptomTime { get; set; }

        /// <summary>
        /// The time option the patient chose (see <see cref="SymptomTime"/>).
        /// </summary>
        public int SymptomTimeId { get; set; }
    }
}
