/*
 * Turns the notification messages held by an IAppMessenger into PatientMessage objects for the
 * IPatientMessageService contract, each with either a short plain-text preview or a full HTML
 * body. Setting MessageFilters copies its values into one NotificationFilters instance that the
 * adapter shares with the messenger. Both the messenger's date-and-tag lookup and the adapter's
 * choice of body by language read that instance, so MessageFilters must be set before messages are
 * read. Message ids leave as strings and are parsed back to int on the way in. Cloud refreshes are
 * passed on to the messenger only for foreground and background triggers.
 */
using System;
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
    using Pelvitix.PellaRel.Domain.UserManagement;
    using Pelvitix.PellaRel.Infrastructure.Common.Enums;
    using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
    using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
    using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
    using Model = Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
    using Serilog;
    using System.Threading.Tasks;
    using System.Threading;
    using System.Resources;
    using System.Reactive.Subjects;

   

    public class AppMessengerPatientMessageAdapter : IPatientMessageService
    {
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(AppMessengerPatientMessageAdapter));
        private readonly IAppMessenger _appMessenger;
        private readonly IAssetFilePath _assetFilePathService;
        /// <summary>
        /// Null until MessageFilters is first set. After that it is the same object the messenger
        /// holds, so later filter changes reach both sides.
        /// </summary>
        private NotificationFilters _notificationFilters;
        private MessageFilter _messageFilter;

        /// <summary>
        /// The messenger is required. The asset path service may be null, in which case
        /// GetAssetFilePath returns an empty string.
        /// </summary>
        public AppMessengerPatientMessageAdapter(IAppMessenger appMessenger, IAssetFilePath assetFilePathService)
        {
            _appMessenger = appMessenger ?? throw new ArgumentException(nameof(IAppMessenger));
            // This is the messenger's own subject instance, not a copy. Counts the messenger
            // publishes reach this adapter's subscribers directly, and the latest count is
            // replayed to each new subscriber.
            UnreadMessageCount = _appMessenger.UnreadMessageCount;
            _assetFilePathService = assetFilePathService;
        }

        /// <summary>
        /// When true, ConvertNotificationBodyToHTML adds dir="rtl" to the html tag, wraps headers,
        /// content and links in bdi tags, and puts a non-breaking space after each link's text.
        /// </summary>
        public bool IsRTL { get; set; }

        public BehaviorSubject<int> UnreadMessageCount { get; }

        public MessageFilter MessageFilters
        {
            get
            {
                return _messageFilter;
            }

            set
            {
                _messageFilter = value;
                // Setting the value writes through into the shared filters at once; value must not
                // be null, because every field is read from it.
                UpdateNotificationFilter(value);
            }
        }

        /// <summary>
        /// The messenger selects messages by the current UTC time and the shared filters. Select
        /// keeps a null entry for each message that has no usable body in the selected language
        /// rather than dropping it.
        /// </summary>
        public IEnumerable<PatientMessage> GetMessages()
        {
            var messages = _appMessenger.GetMessagesByTagAndDate(DateTime.UtcNow, _notificationFilters);
            return messages.Select(ConvertMessageWithoutDetail);
        }

        /// <summary>
        /// Runs synchronously and returns an already completed task. It yields null for an id that
        /// does not parse as an int, for an id the messenger does not know, or when ConvertMessage
        /// finds no usable body.
        /// </summary>
        public Task<PatientMessage> GetMessageDetail(string messageId, CareLinkIdentity careLinkIdentity, UserAccountState userAccountState)
        {
            if (!int.TryParse(messageId, out var id))
            {
                _logger.Error("The messageId must be an integer but is type {Type}", messageId?.GetType());
                return Task.FromResult<PatientMessage>(null);
            }

            var message = _appMessenger.GetMessageDetails(id);
            if (message == null)
            {
                _logger.Warning("Message with id {Id} was not found.", id);
                return Task.FromResult<PatientMessage>(null);
            }

            return Task.FromResult(ConvertMessage(message));
        }

        /// <summary>
        /// An id that is not an integer is logged and ignored, so nothing is marked read.
        /// </summary>
        public void UpdateMessageAsRead(string messageId)
        {
            if (!int.TryParse(messageId, out var id))
            {
                _logger.Error("The messageId must be an integer but is type {Type}", messageId?.GetType());
                return;
            }

            _appMessenger.UpdateMessageStatusToRead(id);
        }

        public async Task RefreshMessagesFromCloudAsync(
            CareLinkIdentity careLinkIdentity,
            TriggerEventSource triggerEventSource,
            DeviceType deviceType,
            UserAccountState userAccountState,
            CancellationToken token)
        {
            // Any other trigger source returns without contacting the cloud.
            if (triggerEventSource == TriggerEventSource.AppMovedToForeground || triggerEventSource == TriggerEventSource.AppIsInBackground)
            {
                string message = triggerEventSource == TriggerEventSource.AppMovedToForeground
                                    ? "Application moved to Foreground, fetching app notifications for messages"
                                    : "Application is in background, fetching app notifications for messages";
                _logger.LogVTInfo(message);
                await _appMessenger.FetchMessagesFromCloud();
            }
        }

        /// <summary>
        /// Creates the filters object only once, then overwrites its fields on every call.
        /// OSVersion is copied as a reference, and the other fields are copied as values.
        /// </summary>
        private void UpdateNotificationFilter(MessageFilter value)
        {
            if (_notificationFilters == null)
            {
                _notificationFilters = new NotificationFilters();
            }

            _notificationFilters.SupportedLanguage = value.SupportedLanguage;
            _notificationFilters.CareLinkRegion = value.CareLinkRegion;
            _notificationFilters.CurrentOS = value.CurrentOS;
            _notificationFilters.DeviceModelName = value.DeviceModelName;
            _notificationFilters.OSVersion = value.OSVersion;
            // The same instance is assigned each time, so the messenger always holds the adapter's
            // current filters.
            _appMessenger.NotificationFilters = _notificationFilters;
        }

        /// <summary>
        /// Builds the list form of a message: the same PatientMessage as ConvertMessage, plus a
        /// preview taken from the first notification body in the selected language.
        /// </summary>
        private PatientMessage ConvertMessageWithoutDetail(Model::Message message)
        {
            var patientMessage = ConvertMessage(message);
            if (patientMessage == null)
            {
                return null;
            }

            var notificationBody = message.Body?.FirstOrDefault(x => x.Language.Equals(_notificationFilters.SupportedLanguage, StringComparison.InvariantCultureIgnoreCase))?.NotificationBodies?.FirstOrDefault();
            // The preview is the raw content cut to at most 100 characters: content of 250
            // characters keeps the first 100, and content of 40 characters is kept whole. Missing
            // content gives an empty preview.
            patientMessage.Preview = new TranslatableString(notificationBody?.Content?.Substring(0, Math.Min(100, notificationBody.Content.Length)) ?? string.Empty);
            return patientMessage;
        }

        /// <summary>
        /// Picks the first body whose Language equals the filter language, ignoring case. If there
        /// is none, or it has no notification bodies, it logs a warning and returns null.
        /// </summary>
        private PatientMessage ConvertMessage(Model::Message message)
        {
            var body = message.Body?.FirstOrDefault(x => x.Language.Equals(
                    _notificationFilters.SupportedLanguage,
                    StringComparison.InvariantCultureIgnoreCase));

            if (body == null)
            {
                _logger.Warning("No message body was found for message id {Id}", message.MessageId);
                return null;
            }

            if (body.NotificationBodies == null)
            {
                _logger.Warning("No notification bodies were found for message id {Id}", message.MessageId);
                return null;
            }

            if (body.NotificationBodies.Count < 1)
            {
                _logger.Warning("No notification bodies were found for message id {Id}", message.MessageId);
                return null;
            }

            // Fills a missing urgency from IsUrgent and writes the result back onto the source
            // message, so that message keeps the derived value afterwards.
            if (message.Urgency == null)
            {
                message.Urgency = message.IsUrgent ? MessageUrgency.Urgent : MessageUrgency.Informational;
            }

            return new PatientMessage(
                message.MessageId.ToString(),
                new TranslatableString(body.Title ?? string.Empty),
                new TranslatableString(string.Empty),
                ConvertNotificationBodyToHTML(body.NotificationBodies),
                message.IsRead ? MessageStatus.Read : MessageStatus.Unread,
                message.Urgency.GetValueOrDefault(),
                message.DateEnabled,
                message.DateEnabled,
                message.DateDisabled,
                this,
                new TranslatableString("messages_from_pelvitix", true));
        }

        /// <summary>
        /// Builds one HTML document from all notification bodies. Each header becomes an h1 and
        /// each content becomes a p; both are HTML-encoded and skipped when empty. Each link
        /// becomes a div holding the link image and an anchor whose URL and text are also encoded.
        /// </summary>
        private String ConvertNotificationBodyToHTML(List<Model::NotificationBody> notificationBodyList)
        {
            string debugFlag = string.Empty;
            string biDirectionOpenTag = string.Empty;
            string biDirectionCloseTag = string.Empty;
            string space = string.Empty;
            if (IsRTL)
            {
                debugFlag = " dir=\"rtl\"";
                biDirectionOpenTag = "<bdi>";
                biDirectionCloseTag = "</bdi>";
                space = "&nbsp;";
            }

            string htmlStr = "<html" + debugFlag + "> <body>";

            var assetFilePath = GetAssetFilePath();
            // Path.Combine with one argument returns it unchanged, so an empty asset path gives
            // "/Images/about_screen_list_image.png".
            string linkImgPath = Path.Combine(assetFilePath + "/Images/about_screen_list_image.png");

            notificationBodyList.ForEach(notificationBody =>
            {
                string header = WebUtility.HtmlEncode(new TranslatableString(notificationBody.Header ?? string.Empty).Value);
                string content = WebUtility.HtmlEncode(new TranslatableString(notificationBody.Content ?? string.Empty).Value);
                if (!string.IsNullOrEmpty(header))
                {
                    htmlStr += "<h1>" + biDirectionOpenTag + header + biDirectionCloseTag + "</h1>";
                }

                if (!string.IsNullOrEmpty(content))
                {
                    htmlStr += "<p>" + biDirectionOpenTag + content + biDirectionCloseTag + "</p>";
                }

                notificationBody.Links?.ForEach(link =>
                {
                    htmlStr += "<div class=\"link-div\">" +
                               "  <img class=\"link-img\" src=\"" + linkImgPath + "\"/> " +
                               biDirectionOpenTag +
                               "  <a class=\"link-text\" href=\"" + WebUtility.HtmlEncode(link.Url) + "\">" + WebUtility.HtmlEncode(link.DisplayText) + space + "</a>" +
                               biDirectionCloseTag +
                               " </div>";
                });

                // A br is placed between bodies but not after the last one: three bodies get two
                // br tags.
                if (notificationBodyList.IndexOf(notificationBody) != notificationBodyList.Count - 1)
                {
                    htmlStr += "<br>";
                }
            });

            htmlStr += "</body> </html>";
            // The combined CRLF pair is replaced first so it becomes one br. Replacing lone LF or
            // CR first would turn each CRLF into two. These replacements act on the whole finished
            // document.
            htmlStr = htmlStr.Replace("\r\n", "<br>");
            htmlStr = htmlStr.Replace("\n", "<br>");
            htmlStr = htmlStr.Replace("\r", "<br>");
            htmlStr = htmlStr.Replace("\t", "&emsp;");
            return htmlStr;
        }

        /// <summary>
        /// Returns an empty string when no asset path service was supplied.
        /// </summary>
        private string GetAssetFilePath()
        {
            var assetFilePath = string.Empty;
            if (_assetFilePathService != null)
            {
                assetFilePath = _assetFilePathService.GetAssetFilePath();
            }

            return assetFilePath;
        }
    }
}
