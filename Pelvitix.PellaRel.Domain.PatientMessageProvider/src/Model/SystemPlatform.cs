/*
 * Describes a target platform read from JSON: an OS type written as its enum name, minimum and
 * maximum OS versions parsed by a version converter, and a list of device models. All four are
 * required when deserialising. The static check accepts only Android or iOS with at least one
 * non-empty device model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Infrastructure.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    public class SystemPlatform
    {
        [JsonRequired]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OSType TypeOfOperatingSystem { get; set; }

        [JsonRequired]
        [JsonConverter(typeof(VersionConverter))]
        public Version MinOS { get; set; } = Version.Parse("0.0");

        [JsonRequired]
        [JsonConverter(typeof(VersionConverter))]
        public Version MaxOS { get; set; } = Version.Parse("0.0");

        [JsonRequired]
        public List<string> DeviceModels { get; set; } = new List<string>();

        /// <summary>
        /// Null input fails. MinOS and MaxOS are not compared here, so any version range passes.
        /// </summary>
        public static bool IsValid(SystemPlatform sysPlatform)
        {
            if (sysPlatform == null)
            {
                return false;
            }

            // Only iOS and Android platforms are valid
            if (sysPlatform.TypeOfOperatingSystem != OSType.Android
                && sysPlatform.TypeOfOperatingSystem != OSType.IOS)
            {
                return false;
            }

            if (sysPlatform.DeviceModels.Count < 1)
            {
                return false;
            }

            // A null or empty model name fails, as in ["a", ""], while a whitespace-only name
            // passes.
            if (sysPlatform.DeviceModels.Any(string.IsNullOrEmpty))
            {
                return false;
            }

            return true;
        }
    }
}
