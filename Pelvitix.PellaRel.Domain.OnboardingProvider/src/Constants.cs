namespace Pelvitix.PellaRel.Domain.OnboardingProvider
{
    public static class Constants
    {
        /// <summary>
        /// The log property that names where an entry comes from.
        /// </summary>
        public const string LoggingContext = "SourceContext";

        public const string OnboardingProviderLoggingContext = "OnboardingStatusProvider";
    }
}
