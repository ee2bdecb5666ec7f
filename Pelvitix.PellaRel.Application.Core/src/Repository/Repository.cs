/*
 * Stores entity tables in SQLite files. Repository wraps one connection, opened read-write,
 * created if the file is absent, and fully serialized. RepositoryFactory hands out one Repository
 * per RepositoryContext, each on a file named after the context. Callers create a type's table
 * before reading or writing it; only GetAllEntries checks for the table first. Reinitialize swaps
 * the connection in place, so every holder of the same Repository sees the reopened file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Serilog;
using SQLite;

namespace Pelvitix.PellaRel.Infrastructure.Repository
{
    /// <summary>
    /// An IRepository over one SQLite database file.
    /// </summary>
    public class Repository : IRepository
    {
        /// <summary>
        /// Kept so Reinitialize can reopen the same file.
        /// </summary>
        private readonly string _databasePath;
        private SQLiteConnection _connection;
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(Repository));

        /// <summary>
        /// Opens the app's general database in the app data folder.
        /// </summary>
        public Repository() : this(Path.Combine(FileSystem.AppDataDirectory, RepositoryContext.DatabaseContext + ".db3"))
        {
        }

        public Repository(string databasePath)
        {
            _databasePath = databasePath;
            _connection = Open(databasePath);
        }

        /// <summary>
        /// Opens the database file again, after a migration changed it.
        /// </summary>
        public void Reinitialize()
        {
            _connection.Close();
            _connection = Open(_databasePath);
        }

        private static SQLiteConnection Open(string databasePath)
        {
            // FullMutex serializes use of the connection across threads; Create makes the file on
            // first open.
            return new SQLiteConnection(databasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
        }

        public void CreateDatabaseTable<T>() where T : new() => _connection.CreateTable<T>();

        /// <summary>
        /// The entries of the type's table; none while the table has not been created.
        /// </summary>
        public List<T> GetAllEntries<T>() where T : new()
        {
            // GetTableInfo returns no columns for a table that does not exist, so an empty list
            // comes back instead of the no-such-table error Table<T> would raise.
            return _connection.GetTableInfo(_connection.GetMapping<T>().TableName).Count == 0 ? new List<T>() : _connection.Table<T>().ToList();
        }

        public T GetEntry<T>(object primaryKey) where T : new() => _connection.Find<T>(primaryKey);

        public void AddEntry<T>(T entry) => _connection.Insert(entry);

        /// <summary>
        /// InsertOrReplace returns the rows written, so replacing an existing row also gives true.
        /// </summary>
        public bool InsertOrUpdateEntry<T>(T entry) => _connection.InsertOrReplace(entry) > 0;

        /// <summary>
        /// False when no row had that primary key.
        /// </summary>
        public bool DeleteEntry<T>(object primaryKey) => _connection.Delete<T>(primaryKey) > 0;

        public bool ClearAllEntries<T>()
        {
            try
            {
                // Failures are logged and turned into false rather than thrown.
                _connection.DeleteAll<T>();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Unable to clear the table of {Type}", typeof(T).Name);
                return false;
            }
        }

        public int GetCount<T>() where T : new() => _connection.Table<T>().Count();

        public List<T> Query<T>(string query, params object[] args) where T : new() => _connection.Query<T>(query, args);
    }

    /// <summary>
    /// Keeps one repository per context, each in a database file named after the context.
    /// </summary>
    public class RepositoryFactory : IRepositoryFactory
    {
        private readonly string _databaseFolder;
        private readonly ConcurrentDictionary<RepositoryContext, IRepository> _repositories = new ConcurrentDictionary<RepositoryContext, IRepository>();

        public RepositoryFactory() : this(FileSystem.AppDataDirectory)
        {
        }

        public RepositoryFactory(string databaseFolder)
        {
            _databaseFolder = databaseFolder;
        }

        public IRepository GetRepository(RepositoryContext context)
        {
            // For example, DomainContext under folder F opens F/DomainContext.db3. Later calls for
            // the same context return the cached instance, so all callers share its connection.
            return _repositories.GetOrAdd(context, c => new Repository(Path.Combine(_databaseFolder, c + ".db3")));
        }
    }
}
