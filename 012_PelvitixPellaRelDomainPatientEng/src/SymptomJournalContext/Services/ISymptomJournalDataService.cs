using System;
using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services
{
    /// <summary>
    /// The patient's symptom journal, kept on the phone.
    /// </summary>
    public interface ISymptomJournalDataService
    {
        void StartDatabaseService();

        /// <summary>
        /// The oldest entry, or null when the journal is empty.
        /// </summary>
        SymptomJournalEntry GetFirstEntry();

        /// <summary>
        /// The days from the start date to the end date that have entries, with their counts.
        /// </summary>
        List<SymptomCountPerDay> GetSymptomDataCount(DateTime startDate, DateTime endDate);
    }
}
