using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services
{
    /// <summary>
    /// The entries of the symptom journal, kept in the app's local database, in the order they
    /// were saved.
    /// </summary>
    public interface ISymptomJournalDataService
    {
        /// <summary>
        /// Raised by whoever changes the journal: true when an entry was added, false when one was
        /// deleted.
        /// </summary>
        Subject<bool> SymptomJournalDataChangeEvent { get; }

        int TotalEntries { get; }

        void StartDatabaseService();

        /// <summary>
        /// The entries, the oldest first.
        /// </summary>
        List<SymptomJournalEntry> AllEntries();

        SymptomJournalEntry FetchEntry(int entryId);

        /// <summary>
        /// The oldest entry; null when the journal is empty.
        /// </summary>
        SymptomJournalEntry GetFirstEntry();

        /// <summary>
        /// The id of the entry saved after this one; ErrorCodes.FetchEntryFailed when there is none.
        /// </summary>
        int GetNextEntry(int entryId);

        /// <summary>
        /// The id of the entry saved before this one; ErrorCodes.FetchEntryFailed when there is none.
        /// </summary>
        int GetPreviousEntry(int entryId);

        void InsertEntry(SymptomJournalEntry entry);

        bool DeleteEntry(SymptomJournalEntry entry);

        /// <summary>
        /// The days from the start date to the end date that have entries, with their counts.
        /// </summary>
        List<SymptomCountPerDay> GetSymptomDataCount(DateTime startDate, DateTime endDate);
    }
}
