using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model
{
    /// <summary>
    /// A symptom the patient can pick for a journal entry: a predefined one, whose name is a
    /// translation key, or one the patient added, whose name is the patient's own text.
    /// </summary>
    public class Symptom
    {
        [PrimaryKey]
        public int SymptomId { get; set; }

        public string SymptomName { get; set; }

        public bool IsUserDefinedSymptom { get; set; }

        [Ignore]
        public bool IsSymptomSelected { get; set; }
    }
}
