/*
 * Holds one section of a message body: an optional header, content and links, plus automation ids,
 * and checks their limits.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model
{
    using System.Collections.Generic;

    public class NotificationBody
    {
        public string Header { get; set; }

        public string Content { get; set; }

        public List<Link> Links { get; set; }

        public string HeaderStringAutomationId { get; set; }

        public string ContentStringAutomationId { get; set; }

        /// <summary>
        /// Only a body whose header, content and links are all null is rejected as empty. Empty
        /// strings or an empty Links list pass. Header is limited to 255 characters and content to
        /// 1000, and every link must be valid.
        /// </summary>
        internal static bool IsValid(NotificationBody body)
        {
            if (body == null)
            {
                return false;
            }

            if (body.Header == null && body.Content == null && body.Links == null)
            {
                return false;
            }

            if (body.Header != null && body.Header.Length > 255)
            {
                return false;
            }

            if (body.Content != null && body.Content.Length > 1000)
            {
                return false;
            }

            if (body.Links != null)
            {
                foreach (var link in body.Links)
                {
                    if (!Link.IsValid(link))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
