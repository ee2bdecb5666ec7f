/*
 * Carries the language, region, OS, device and paging criteria used to select patient messages.
 * The defaults are empty strings, Android, OS version 0.0 and a page of 10 items.
 */
using System;

namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    public class MessageFilter
    {
        public MessageFilter()
        {
            SupportedLanguage = string.Empty;
            CareLinkRegion = string.Empty;
            CurrentOS = OSType.Android;
            DeviceModelName = string.Empty;
            OSVersion = Version.Parse("0.0");
            // This goes through the clamping constructor, so a new filter starts on page 1 with 10
            // items.
            PaginationFilter = new PaginationFilter(1, 10);
        }

        public string SupportedLanguage { get; set; }

        public string CareLinkRegion { get; set; }

        public Version OSVersion { get; set; }

        public OSType CurrentOS { get; set; }

        public string DeviceModelName { get; set; }

        public PaginationFilter PaginationFilter { get; set; }
    }
}
