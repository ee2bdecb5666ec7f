using System;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model
{
    /// <summary>
    /// How many symptom journal entries a day has.
    /// </summary>
    public class SymptomCountPerDay
    {
        public DateTime date { get; set; }

        public int SymptomTotalCount { get; set; }
    }
}
