using System.Collections.Generic;
using System.Linq;
using LorbeVexPlugin;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Common
{
    /// <summary>
    /// Analytics events of the app, written to the log with their properties; the Pendo events are
    /// handed on to the Pendo service as well (the App Center SDK is not part of this build).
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
            ApplicationContainer.Resolve<IPendoService>()?.Track(eventName, properties?.ToDictionary(property => property.Key, property => (object)property.Value));
        }
    }

    public static class PellaRelConstants
    {
        public const string CommonDigit1 = "1";
        public const string CommonDigit2 = "2";
    }
}
