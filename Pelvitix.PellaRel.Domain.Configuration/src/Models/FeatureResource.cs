/*
 * JSON model whose "FeatureId" object maps each key to its Value array, next to the "Version"
 * string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class FeatureResource
    {
        [JsonProperty("Version")]
        public string FeatureVersion { get; set; }

        [JsonProperty("FeatureId")]
        public Dictionary<string, Value[]> FeatureId { get; set; }
    }
}
