/*
 * Holds a hyperlink's target, visible text and link type, and checks whether the link can be shown
 * and points at a web address.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    public class Link
    {
        /// <summary>
        /// The default link has empty text and URL and the External type, while LinkAutomationId
        /// stays null.
        /// </summary>
        public Link()
        {
            Url = string.Empty;
            DisplayText = string.Empty;
            TypeOfLink = LinkType.External;
        }

        public Link(string url, string displayText, LinkType typeOfLink)
        {
            Url = url;
            DisplayText = displayText;
            TypeOfLink = typeOfLink;
        }

        [SuppressMessage("Globalization", "CA1308:Normalize strings to uppercase")]
        public string Url { get; set; }

        [SuppressMessage("Globalization", "CA1308:Normalize strings to uppercase")]
        public string DisplayText { get; set; }

        [SuppressMessage("Globalization", "CA1308:Normalize strings to uppercase")]
        public LinkType TypeOfLink { get; set; }

        /// <summary>
        /// Gets or Sets the LinkAutomationId.
        /// </summary>
        public string LinkAutomationId { get; set; }

        internal bool IsValid()
        {
            return string.IsNullOrWhiteSpace(DisplayText) || DisplayText.Length > 255
                ? false
                : Url.StartsWith("http", StringComparison.InvariantCulture) || Url.StartsWith("https", StringComparison.InvariantCulture);
        }
    }
}
