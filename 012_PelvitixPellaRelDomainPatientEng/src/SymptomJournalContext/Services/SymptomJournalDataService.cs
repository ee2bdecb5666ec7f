using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services
{
    /// <summary>
    /// Keeps the symptom journal in the domain database.
    /// </summary>
    public class SymptomJournalDataService : ISymptomJournalDataService
    {
        private readonly IRepository _repository;

        /// <summary>
        /// Without a repository, the domain database of the app's repository factory.
        /// </summary>
        public SymptomJournalDataService(IRepository repository)
        {
            _repository = repository ?? ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);
        }

        public void StartDatabaseService()
        {
            _repository.CreateDatabaseTable<SymptomJournalEntry>();
        }

        public SymptomJournalEntry GetFirstEntry()
        {
            return _repository.GetAllEntries<SymptomJournalEntry>().OrderBy(entry => entry.Timestamp).FirstOrDefault();
        }

        public List<SymptomCountPerDay> GetSymptomDataCount(DateTime startDate, DateTime endDate)
        {
            return _repository.GetAllEntries<SymptomJournalEntry>()
                .Where(entry => entry.Timestamp.Date >= startDate.Date && entry.Timestamp.Date <= endDate.Date)
                .GroupBy(entry => entry.Timestamp.Date)
                .Select(day => new SymptomCountPerDay { date = day.Key, SymptomTotalCount = day.Count() })
                .OrderBy(day => day.date)
                .ToList();
        }
    }
}
