using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services
{
    public class SymptomDataService : ISymptomDataService
    {
        /// <summary>
        /// The predefined symptoms (nausea, sensitivity to light, blurred vision, sensitivity to
        /// sound), by their translation keys.
        /// </summary>
        private static readonly string[] PredefinedSymptoms = { "Nausea", "SensitivityToLight", "BlurredVision", "SensitivityToSound" };

        private readonly IRepository v_Repository;

        /// <summary>
        /// Without a repository, the symptoms are kept in the domain database.
        /// </summary>
        public SymptomDataService(IRepository repository = null)
        {
            v_Repository = repository ?? ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);
        }

        /// <summary>
        /// Creates the table; a new one gets the predefined symptoms.
        /// </summary>
        public void StartDatabaseService()
        {
            v_Repository.CreateDatabaseTable<Symptom>();
            if (v_Repository.GetCount<Symptom>() == 0)
            {
                for (var index = 0; index < PredefinedSymptoms.Length; index++)
                {
                    v_Repository.AddEntry(new Symptom { SymptomId = index + 1, SymptomName = PredefinedSymptoms[index] });
                }
            }
        }

        public List<Symptom> AllEntries()
        {
            return v_Repository.GetAllEntries<Symptom>();
        }

        public void InsertEntry(Symptom symptom)
        {
            v_Repository.InsertOrUpdateEntry(symptom);
        }

        public bool DeleteEntry(int symptomId)
        {
            return v_Repository.DeleteEntry<Symptom>(symptomId);
        }
    }
}
