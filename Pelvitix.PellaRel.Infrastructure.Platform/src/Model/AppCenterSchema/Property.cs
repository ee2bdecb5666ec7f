/*
 * Holds one typed name and value of an analytics event, serialised with lowercase JSON names;
 * LogUploader sends each log line in one of these.
 */
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema
{
    /// <summary>
    /// One typed property of an event log.
    /// </summary>
    public class Property
    {
        public Property(string type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
