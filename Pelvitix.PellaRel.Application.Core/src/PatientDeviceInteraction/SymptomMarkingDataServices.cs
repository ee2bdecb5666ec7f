using System;
using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using SQLite;

namespace Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model
{
    /// <summary>
    /// The symptom questionnaire of one language, as downloaded (a PatientSymptomsQuestionnaire
    /// in JSON).
    /// </summary>
    public class PatientSymptomsQuestionnaireStore
    {
        [PrimaryKey]
        public string Language { get; set; }

        public string PatientSymptomsQuestions { get; set; }
    }

    /// <summary>
    /// A symptom marked on the monitor, with the patient's answers.
    /// </summary>
    public class SymptomMarkRecord
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The symptoms chosen, one a line.
        /// </summary>
        public string Symptoms { get; set; }

        public string ActivityLevel { get; set; }

        public string WhatYouWereDoing { get; set; }
    }
}

namespace Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services
{
    public interface ISymptomQuestionnaireDataService
    {
        void InitializeDatabaseService();

        /// <summary>
        /// The questionnaire of the language; null before it was downloaded.
        /// </summary>
        PatientSymptomsQuestionnaireStore FetchEntry(string language);

        void InsertEntry(PatientSymptomsQuestionnaireStore questionnaire);
    }

    /// <summary>
    /// The symptoms the patient marked on the monitor.
    /// </summary>
    public interface ISymptomMarkingDataService
    {
        void InitializeDatabaseService();

        List<SymptomMarkRecord> AllEntries();

        SymptomMarkRecord GetEntry(int id);

        void InsertEntry(SymptomMarkRecord record);

        bool DeleteEntry(int id);
    }

    public class SymptomQuestionnaireDataService : ISymptomQuestionnaireDataService
    {
        private static IRepository Repository => ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);

        public void InitializeDatabaseService()
        {
            Repository.CreateDatabaseTable<PatientSymptomsQuestionnaireStore>();
        }

        public PatientSymptomsQuestionnaireStore FetchEntry(string language)
        {
            return Repository.GetEntry<PatientSymptomsQuestionnaireStore>(language);
        }

        public void InsertEntry(PatientSymptomsQuestionnaireStore questionnaire)
        {
            Repository.InsertOrUpdateEntry(questionnaire);
        }
    }

    public class SymptomMarkingDataService : ISymptomMarkingDataService
    {
        private readonly IRepository v_Repository;

        /// <summary>
        /// Without a repository, the records are kept in the domain database.
        /// </summary>
        public SymptomMarkingDataService(IRepository repository)
        {
            v_Repository = repository;
        }

        private IRepository Repository => v_Repository ?? ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);

        public void InitializeDatabaseService()
        {
            Repository.CreateDatabaseTable<SymptomMarkRecord>();
        }

        public List<SymptomMarkRecord> AllEntries()
        {
            return Repository.GetAllEntries<SymptomMarkRecord>();
        }

        public SymptomMarkRecord GetEntry(int id)
        {
            return Repository.GetEntry<SymptomMarkRecord>(id);
        }

        /// <summary>
        /// Adds the record; it gets the next id.
        /// </summary>
        public void InsertEntry(SymptomMarkRecord record)
        {
            Repository.AddEntry(record);
        }

        public bool DeleteEntry(int id)
        {
            return Repository.DeleteEntry<SymptomMarkRecord>(id);
        }
    }
}
