/*
 * JSON model for one value, where "Value" maps to DeviceValue and the "DeviceType" array maps to
 * ListOfDeviceType.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class Value
    {
        [JsonProperty("Value")]
        public string DeviceValue { get; set; }

        [JsonProperty("DeviceType")]
        public List<string> ListOfDeviceType { get; set; }
    }
}
