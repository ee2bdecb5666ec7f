namespace Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider
{
    /// <summary>Values that represent onboarding workflows.</summary>
    public enum OnboardingWorkflow
    {
        /// <summary>The HomeScreen onboarding.</summary>
        HomeScreen,

        /// <summary>The DashboardScreen onboarding.</summary>
        DashboardScreen,

        /// <summary>The SymptomHistory onboarding.</summary>
        SymptomMarkingHistory,

        /// <summary>The PhysicalActivity onboarding.</summary>
        PhysicalActivity,

        /// <summary>The Education onboarding.</summary>
        Education,

        /// <summary>The PDS Data Summary onboarding.</summary>
        Pds_DataSummary,

        /// <summary>The PDS Active Movement onboarding.</summary>
        Pds_ActiveMovement,

        /// <summary>The PDS Heart Rate onboarding.</summary>
        Pds_HeartRate,

        /// <summary>The PDS Transmission Log onboarding.</summary>
        Pds_TransmissionLog,

        /// <summary>The Messages onboarding.</summary>
        Messages,

        /// <summary>The upload guide onboarding.</summary>
        UploadGuide
    }
}
