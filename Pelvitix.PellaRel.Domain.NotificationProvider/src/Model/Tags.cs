/*
 * Holds the targeting tags of a message, namely operating systems, languages, CareLink regions and
 * monitor type, and checks each against what the app knows.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
    using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
    using Newtonsoft.Json;

    public class Tags
    {
        [JsonRequired]
        public List<SystemPlatform> OS { get; set; }

        [JsonRequired]
        public List<string> SupportedLanguages { get; set; }

        [JsonRequired]
        public List<string> CareLinkRegions { get; set; }

        [JsonRequired]
        public string MonitorType { get; set; }

        /// <summary>
        /// An empty OS, language or region list passes, because its loop never runs.
        /// </summary>
        internal static bool IsValid(Tags tags)
        {
            if (tags == null)
            {
                return false;
            }

            foreach (var os in tags.OS)
            {
                if (!SystemPlatform.IsValid(os))
                {
                    return false;
                }
            }

            foreach (var language in tags.SupportedLanguages)
            {
                if (!PellaRelLocalizationSupport.Instance.SupportedLanguages.Contains(language))
                {
                    return false;
                }
            }

            foreach (var region in tags.CareLinkRegions)
            {
                // Enum.TryParse is case-sensitive here and also accepts numeric strings. A region
                // must parse and must not be UNKNOWN: "UNKNOWN" and text that does not parse are
                // both rejected.
                if (Enum.TryParse(region, out ClinicLocations clinicLocation))
                {
                    if (clinicLocation == ClinicLocations.UNKNOWN)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return ValidateMonitorTypeTag(tags.MonitorType);
        }

        /// <summary>
        /// Accepts only the exact, case-sensitive strings "MMP", "ALL" or "BYOD". Null or empty
        /// fails.
        /// </summary>
        private static bool ValidateMonitorTypeTag(string monitorType)
        {
            string[] supportied = new string[] { "MMP", "ALL", "BYOD" };

            if (string.IsNullOrEmpty(monitorType) || !supportied.Contains(monitorType))
            {
                return false;
            }

            return true;
        }
    }
}
