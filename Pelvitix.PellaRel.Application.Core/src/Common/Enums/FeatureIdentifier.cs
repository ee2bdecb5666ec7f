namespace Pelvitix.PellaRel.Infrastructure.Common.Enums
{
    /// <summary>
    /// The features that the feature configuration names for menu items and dashboard tiles.
    /// </summary>
    public enum FeatureIdentifier
    {
        HomeView,
        MyProfile,
        SettingsView,
        AboutView,
        HelpView,
        VitalSigns,
        VitalsScreen,
        SymptomMarkingOption,
        SendATransmission,
        SyncDevice,
        SyncSensor,
        ClearBGM,
        PhysicalActivity,
        SymptomJournal,
        Messages,
        Education,
        PatientDataSharing,
    }
}
