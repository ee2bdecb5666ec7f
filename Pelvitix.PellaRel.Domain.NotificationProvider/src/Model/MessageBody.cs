/*
 * Holds one language version of a message, with its title and notification bodies, and checks
 * them.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model
{
    using System.Collections.Generic;
    using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
    using Newtonsoft.Json;

    public class MessageBody
    {
        [JsonRequired]
        public string Language { get; set; }

        [JsonRequired]
        public string Title { get; set; }

        [JsonRequired]
        public List<NotificationBody> NotificationBodies { get; set; }

        /// <summary>
        /// Title must be non-empty and at most 255 characters. Language must be in the app's
        /// supported-language list. Every notification body must be valid. An empty
        /// NotificationBodies list passes here, but the adapter will not display such a body.
        /// </summary>
        internal static bool IsValid(MessageBody body)
        {
            if (body == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(body.Title) || body.Title.Length > 255)
            {
                return false;
            }

            if (!PellaRelLocalizationSupport.Instance.SupportedLanguages.Contains(body.Language))
            {
                return false;
            }

            foreach (var item in body.NotificationBodies)
            {
                if (!NotificationBody.IsValid(item))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
