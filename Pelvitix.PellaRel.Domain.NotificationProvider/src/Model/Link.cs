/*
 * Describes one link inside a notification body as read from JSON, along with the rule it must
 * meet to be accepted.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model
{
    using System;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class Link
    {
        [JsonRequired]
        public string Url { get; set; }

        [JsonRequired]
        public string DisplayText { get; set; }

        [JsonRequired]
        [JsonConverter(typeof(StringEnumConverter))]
        public LinkType TypeOfLink { get; set; }

        public string LinkAutomationId { get; set; }

        /// <summary>
        /// Rejects a null link, display text that is blank or longer than 255 characters, a URL
        /// that does not start with the case-sensitive prefix "http", and any link type other than
        /// External.
        /// </summary>
        internal static bool IsValid(Link link)
        {
            if (link == null)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(link.DisplayText) || link.DisplayText.Length > 255)
            {
                return false;
            }

            if (!link.Url.StartsWith("http", StringComparison.InvariantCulture) && !link.Url.StartsWith("https", StringComparison.InvariantCulture))
            {
                return false;
            }

            if (link.TypeOfLink != LinkType.External)
            {
                return false;
            }

            return true;
        }
    }
}
