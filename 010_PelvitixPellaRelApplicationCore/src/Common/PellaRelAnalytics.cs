using System.Collections.Generic;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Common
{
    /// <summary>
    /// Analytics events of the app. The analytics SDKs are not part of this build, so each event is
    /// written to the log with its properties.
    /// </summary>
    public static class PellaRelAnalytics
    {
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", "Analytics");

        public static void TrackEvent(string eventName, Dictionary<string, string> properties)
        {
            Logger.Information("Event {EventName} {@Properties}", eventName, properties);
        }

        /// <summary>
        /// The same event, for callers whose properties hold other values than text.
        /// </summary>
        public static void TrackEvent(string eventName, Dictionary<string, object> properties)
        {
            Logger.Information("Event {EventName} {@Properties}", eventName, properties);
        }

        /// <summary>
        /// A Bluetooth component was handed null where it needs a value.
        /// </summary>
        public static void TrackBluetoothNullReferenceEvent(string name)
        {
            Logger.Warning("Bluetooth null reference: {Name}", name);
        }

        public static void PendoTrackEvent(string eventName, Dictionary<string, string> properties)
        {
            Logger.Information("Pendo event {EventName} {@Properties}", eventName, properties);
        }
    }

    public static class PellaRelConstants
    {
        public const string CommonDigit1 = "1";
        public const string CommonDigit2 = "2";
    }
}
