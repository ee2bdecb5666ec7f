namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model
{
    /// <summary>
    /// The time options of a journal entry, by the id they have in the list of options.
    /// </summary>
    public enum SymptomTime
    {
        /// <summary>
        /// The symptom happened when the entry was started.
        /// </summary>
        StartOfLogEntry = 1,
    }
}
