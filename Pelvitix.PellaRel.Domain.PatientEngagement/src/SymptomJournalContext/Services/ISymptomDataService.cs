using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services
{
    /// <summary>
    /// The symptoms a journal entry can name: the predefined ones and those the patient added.
    /// </summary>
    public interface ISymptomDataService
    {
        void StartDatabaseService();

        List<Symptom> AllEntries();

        void InsertEntry(Symptom symptom);

        bool DeleteEntry(int symptomId);
    }
}
