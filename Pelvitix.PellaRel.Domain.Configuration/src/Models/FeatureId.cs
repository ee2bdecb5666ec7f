/*
 * JSON model that pairs a "key" string with its array of Value entries.
 */
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class FeatureId
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public Value[] Value { get; set; }
    }
}
