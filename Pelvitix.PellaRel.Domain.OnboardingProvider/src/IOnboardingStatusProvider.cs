namespace Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider
{
    /// <summary>Represents a provider for onboarding status.</summary>
    public interface IOnboardingStatusProvider
    {
        /// <summary>Sets onboarding status.</summary>
        ///
        /// <param name="workflow">The workflow.</param>
        /// <param name="state">   The state.</param>
        void SetOnboardingStatus(OnboardingWorkflow workflow, OnboardingStatus state);

        /// <summary>Set onboarding status for all views on HCP screen.</summary>
        ///
        /// <param name="state">   The state.</param>
        void SetPdsOnboardingStatus(OnboardingStatus state);

        /// <summary>Gets the current onboarding status.</summary>
        ///
        /// <param name="workflow">The workflow for which to get the status.</param>
        ///
        /// <returns>The onboarding status.</returns>
        OnboardingStatus GetOnboardingStatus(OnboardingWorkflow workflow);

        /// <summary>Clears all stored onboarding status.</summary>
        ///
        /// <returns>
        /// True if it succeeds, false if it fails.
        /// </returns>
        bool ClearOnboardingStatus();

        /// <summary>
        /// Disables the onboarding tour.
        /// </summary>
        void DisableOnboardingTour();

        /// <summary>Logs the onboarding status.</summary>
        void LogOnboardingStatus();
    }
}
