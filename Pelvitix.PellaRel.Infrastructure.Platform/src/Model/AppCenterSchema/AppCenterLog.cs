/*
 * Models one App Center log entry for JSON serialization, pairing event fields and typed
 * properties with an embedded device description.
 */
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema
{
    public class AppCenterLog
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("timestamp")]
        public string Timestamp { get; set; }

        [JsonProperty("sid")]
        public string Sid { get; set; }

        [JsonProperty("services")]
        public string[] Services { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("typedProperties")]
        public Property[] TypedProperties { get; set; }

        [JsonProperty("device")]
        public AppCenterDevice Device { get; set; } = new AppCenterDevice();

        public AppCenterLog(AppCenterDevice device)
        {
            // A null argument keeps the default empty device, so Device is non-null after
            // construction, though its public setter can still take null later.
            if (device != null)
            {
                Device = device;
            }
        }
    }
}
