/*
 * Holds the locale and device values the adapter copies from its MessageFilter and hands to the
 * messenger for choosing messages.
 */
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using System;

namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger
{
    public class NotificationFilters
    {
        /// <summary>
        /// Strings start empty and CurrentOS starts as None, so an unfilled filter has no null
        /// strings. OSVersion stays null until assigned.
        /// </summary>
        public NotificationFilters()
        {
            this.SupportedLanguage = string.Empty;
            this.CareLinkRegion = string.Empty;
            this.CurrentOS = OSType.None;
            this.DeviceModelName = string.Empty;
        }

        public string SupportedLanguage { get; set; }

        public string CareLinkRegion { get; set; }

        public Version OSVersion { get; set; }

        public OSType CurrentOS { get; set; }

        public string DeviceModelName { get; set; }
    }
}
