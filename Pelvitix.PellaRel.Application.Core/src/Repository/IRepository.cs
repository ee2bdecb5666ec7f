using System.Collections.Generic;

namespace Pelvitix.PellaRel.Infrastructure.Repository
{
    /// <summary>
    /// Table storage of one database: each entity type is a table, keyed by its [PrimaryKey].
    /// </summary>
    public interface IRepository
    {
        void CreateDatabaseTable<T>() where T : new();

        void Reinitialize();

        List<T> GetAllEntries<T>() where T : new();

        /// <summary>
        /// The entry with this primary key, or null when there is none.
        /// </summary>
        T GetEntry<T>(object primaryKey) where T : new();

        void AddEntry<T>(T entry);

        bool InsertOrUpdateEntry<T>(T entry);

        bool DeleteEntry<T>(object primaryKey);

        bool ClearAllEntries<T>();

        int GetCount<T>() where T : new();

        List<T> Query<T>(string query, params object[] args) where T : new();
    }

    /// <summary>
    /// Gives the repository of a context; each context has a database of its own.
    /// </summary>
    public interface IRepositoryFactory
    {
        IRepository GetRepository(RepositoryContext context);
    }

    public enum RepositoryContext
    {
        DatabaseContext,
        DomainContext,
        PellaRelB2B,
        PellaRelPds,
        OnboardingProvider,
        NotificationProvider,
        TransmissionHistoryProvider,
        MLifeInboxProvider,
        PerformanceTransaction,
    }
}
