namespace Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider
{
    /// <summary>Status of the onboarding flow.</summary>
    public enum OnboardingStatus
    {
        /// <summary>The onboarding has not started.</summary>
        NotStarted,

        /// <summary>The onboarding is completed.</summary>
        Completed
    }
}
