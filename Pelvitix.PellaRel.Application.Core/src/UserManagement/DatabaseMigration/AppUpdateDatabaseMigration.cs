using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Domain.UserManagement.DatabaseMigration
{
    /// <summary>
    /// Brings the app's databases to the schema of this app version after an update. The schema
    /// version is kept with the databases; the tables themselves take new columns when they are
    /// created again at start.
    /// </summary>
    public static class AppUpdateDatabaseMigration
    {
        /// <summary>
        /// The schema version of this app version's databases.
        /// </summary>
        public const int DatabaseSchemaVersion = 1;
        private const string DatabaseSchemaVersionKey = "DatabaseSchemaVersion";
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(AppUpdateDatabaseMigration));

        /// <summary>
        /// NotApplicable on a first install, NoMigration when the schema is current, Migrated when
        /// the databases came from an older schema.
        /// </summary>
        public static DatabaseMigrationStatus MigrateDatabaseAfterAppUpdate()
        {
            var storage = ApplicationContainer.Resolve<IKeyValueStorage>();
            var storedVersion = storage.GetSecureValue<int?>(DatabaseSchemaVersionKey);
            storage.PutSecureValue<int?>(DatabaseSchemaVersion, DatabaseSchemaVersionKey);
            return storedVersion == null ? DatabaseMigrationStatus.NotApplicable
                : storedVersion == DatabaseSchemaVersion ? DatabaseMigrationStatus.NoMigration
                : DatabaseMigrationStatus.Migrated;
        }

        /// <summary>
        /// Writes the outcome of the migration to the log.
        /// </summary>
        public static void FlushLogBuffer(DatabaseMigrationStatus status)
        {
            Logger.Information("Database migration after app update: {Status}", status);
        }

        /// <summary>
        /// The device monitoring keeps no data that an app update changes; the step is logged.
        /// </summary>
        public static void MigrateRemoteMonitoringContextAfterAppUpdate()
        {
            Logger.Information("Remote monitoring context is current after app update");
        }
    }
}
