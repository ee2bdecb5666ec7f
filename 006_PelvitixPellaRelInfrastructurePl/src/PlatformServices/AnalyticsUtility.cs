using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Prisatix.MAUI;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Starts and updates the analytics SDKs (Pendo, Prisatix). Pendo is not available to this
    /// build, so its calls are only logged; Prisatix is the in-memory stand-in in stubs/Prisatix.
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
            var agent = new PrisatixAgent();
            ApplicationContainer.RegisterTypeAsSingleInstance(() => agent, typeof(IPrisatix));
            v_Logger.Information("Prisatix agent started");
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
