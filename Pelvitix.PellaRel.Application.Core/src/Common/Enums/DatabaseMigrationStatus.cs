namespace Pelvitix.PellaRel.Infrastructure.Common.Enums
{
    public enum DatabaseMigrationStatus
    {
        NotApplicable,
        NoMigration,
        Migrated,
    }

    /// <summary>
    /// The patient data sharing features of the patient's account.
    /// </summary>
    public enum PdsFeatureId
    {
        Heartrate,
        DaytimeHeartRate,
        ActiveMovement,
        TransmissionsLog,
    }

    /// <summary>
    /// Events that end the user's session.
    /// </summary>
    public enum ApplicationEvents
    {
        AccountDeletion,
        DeniedTransmitterEntryPopup,
        TransmitterSwitchPopup,
        DiscontinuedPatientLogout,
        SessionfailedLogout,
    }
}
