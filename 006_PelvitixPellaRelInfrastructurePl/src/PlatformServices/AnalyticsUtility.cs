using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Starts and updates the analytics SDKs (Pendo, Prisatix). Those SDKs are not available to
    /// this build, so each call is only logged.
    /// </summary>
    public static class AnalyticsUtility
    {
        private static ILogger v_Logger => Log.Logger.ForContext("SourceContext", nameof(AnalyticsUtility));

        public static void InitPendo()
        {
            v_Logger.Information("Pendo analytics is not available; InitPendo does nothing");
        }

        public static void StartPrisatix()
        {
            v_Logger.Information("Prisatix analytics is not available; StartPrisatix does nothing");
        }

        /// <summary>
        /// Called when the patient's device or data-sharing enrolment changed.
        /// </summary>
        public static void UpdateMetadata()
        {
            v_Logger.Information("Analytics metadata update is not available; UpdateMetadata does nothing");
        }
    }
}
