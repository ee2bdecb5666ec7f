/*
 * Keeps the symptom journal in the domain database and offers it in one fixed order. AllEntries
 * sorts every entry by timestamp and then by id, and the navigation and the daily counts are built
 * on that list. Each step to a neighbour reloads and re-sorts the whole journal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Infrastructure.Common.Constants;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services
{
    public class SymptomJournalDataService : ISymptomJournalDataService
    {
        private readonly IRepository v_Repository;

        /// <summary>
        /// Without a repository, the journal is kept in the domain database.
        /// </summary>
        public SymptomJournalDataService(IRepository repository = null)
        {
            v_Repository = repository ?? ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);
        }

        public Subject<bool> SymptomJournalDataChangeEvent { get; } = new Subject<bool>();

        /// <summary>
        /// Counted by the repository without loading the entries.
        /// </summary>
        public int TotalEntries => v_Repository.GetCount<SymptomJournalEntry>();

        public void StartDatabaseService()
        {
            v_Repository.CreateDatabaseTable<SymptomJournalEntry>();
        }

        public List<SymptomJournalEntry> AllEntries()
        {
            // The id breaks ties between equal timestamps, so next and previous stay stable for
            // entries made at the same moment.
            return v_Repository.GetAllEntries<SymptomJournalEntry>().OrderBy(entry => entry.Timestamp).ThenBy(entry => entry.Id).ToList();
        }

        public SymptomJournalEntry FetchEntry(int entryId)
        {
            return v_Repository.GetEntry<SymptomJournalEntry>(entryId);
        }

        public SymptomJournalEntry GetFirstEntry()
        {
            return AllEntries().FirstOrDefault();
        }

        public int GetNextEntry(int entryId)
        {
            return GetEntryBeside(entryId, 1);
        }

        public int GetPreviousEntry(int entryId)
        {
            return GetEntryBeside(entryId, -1);
        }

        public void InsertEntry(SymptomJournalEntry entry)
        {
            v_Repository.AddEntry(entry);
        }

        public bool DeleteEntry(SymptomJournalEntry entry)
        {
            // Deletes by the entry's Id only and returns the repository's result.
            return v_Repository.DeleteEntry<SymptomJournalEntry>(entry.Id);
        }

        public List<SymptomCountPerDay> GetSymptomDataCount(DateTime startDate, DateTime endDate)
        {
            // Only days with at least one entry appear, and both ends are inclusive by date. Days
            // come out in ascending order because grouping keeps the order of the already sorted
            // list.
            return AllEntries()
                .Where(entry => entry.Timestamp.Date >= startDate.Date && entry.Timestamp.Date <= endDate.Date)
                .GroupBy(entry => entry.Timestamp.Date)
                .Select(day => new SymptomCountPerDay { date = day.Key, SymptomTotalCount = day.Count() })
                .ToList();
        }

        private int GetEntryBeside(int entryId, int step)
        {
            var entries = AllEntries();
            var index = entries.FindIndex(entry => entry.Id == entryId);
            // Returns ErrorCodes.FetchEntryFailed as an int when the id is not in the journal or
            // the step leaves the list. With ids in order 4, 7, 9, the next of 9 would be index 3
            // of 3 entries and fails, while the previous of 7 gives 4.
            return index >= 0 && index + step >= 0 && index + step < entries.Count ? entries[index + step].Id : (int)ErrorCodes.FetchEntryFailed;
        }
    }
}
