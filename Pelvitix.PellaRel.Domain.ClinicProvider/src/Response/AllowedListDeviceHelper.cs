/*
 * Holds the deserialized allowed-device list, where each entry pairs a model name with a minimum
 * OS version received as JSON text and kept as a parsed Version.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia.Response
{
    public class AllowedListDeviceHelper
    {
        public List<MobileDevice> SupportedDevices { get; set; }
    }
    public class MobileDevice
    {
        [JsonProperty]
        public string Model { get; set; }
        [JsonProperty]
        public string MinOS
        {
            get { return MinimumOSVersion?.ToString(); }
            set 
            {
                // Version needs at least two parts, so a bare "14" becomes "14.0" and later reads
                // back as "14.0".
                if(value != null && !value.Contains("."))
                {
                    value = value + ".0";
                }
                MinimumOSVersion = value == null ? null : new Version(value);
            }
        }
        [JsonIgnore]
        public Version MinimumOSVersion { get; set; }
    }
}
