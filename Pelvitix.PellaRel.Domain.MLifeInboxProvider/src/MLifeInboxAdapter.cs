/*
 * Exposes locally stored inbox messages through the patient messaging interface by converting each
 * stored message into a PatientMessage. String message ids are parsed to Guids before they reach
 * the inbox service; an unparsable id is logged and yields a null message or no action. Listing
 * builds a short preview from the first paragraph and clears the body, while the detail call keeps
 * the full body. Cloud refresh sends the current page settings and language from MessageFilters,
 * and the unread count subject is taken from the service at construction, so both objects publish
 * the same counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Interfaces;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Model;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Newtonsoft.Json;
using Serilog;

namespace Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox
{
    public class MLifeInboxAdapter : IPatientMessageService
    {
        private readonly IMLifeInboxService _mLifeInboxService;
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(MLifeInboxAdapter));

        public MLifeInboxAdapter(IMLifeInboxService mLifeInboxService)
        {
            _mLifeInboxService = mLifeInboxService ?? throw new ArgumentException(nameof(IMLifeInboxService));
            // Subscribers to this property see the service's own subject, so changes made by the
            // service show up here without any extra copying.
            UnreadMessageCount = _mLifeInboxService.UnreadMessageCount;
            // Only the language is set here; the pagination filter read later in
            // RefreshMessagesFromCloudAsync comes from MessageFilter or from a caller.
            MessageFilters = new MessageFilter {SupportedLanguage = "en"};
        }

        public bool IsRTL { get; set; }

        public System.Reactive.Subjects.BehaviorSubject<int> UnreadMessageCount { get; }

        public MessageFilter MessageFilters { get; set; }

        /// <summary>
        /// The lookup is synchronous and its result is wrapped in a completed task. A non-Guid id
        /// and an id with no stored message both give a null result, logged as an error and as a
        /// warning.
        /// </summary>
        public Task<PatientMessage> GetMessageDetail(string messageId, CareLinkIdentity careLinkIdentity, UserAccountState userAccountState)
        {
            Guid id;
            if (!Guid.TryParse(messageId, out id))
            {
                _logger.Error("The messageId must be a Guid but is type {Type}", messageId?.GetType());
                return Task.FromResult<PatientMessage>(null);
            }
            var message = _mLifeInboxService.GetMessageDetails(id, careLinkIdentity, userAccountState);
            if (message == null)
            {
                _logger.Warning("Message with id {Id} was not found", id);
                return Task.FromResult<PatientMessage>(null);
            }

            return Task.FromResult(ConvertMessage(message));
        }

        /// <summary>
        /// Messages that convert to null are filtered out. The non-empty result is a deferred LINQ
        /// query, so the conversion runs again each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<PatientMessage> GetMessages()
        {
            var messages = _mLifeInboxService.GetMLifeMessages();
            if (!messages.Any())
            {
                return new List<PatientMessage>();
            }

            return messages.Select(ConvertMessageWithoutDetail).Where(pm => pm != null).Select(pm => pm);
        }

        /// <summary>
        /// Only fetches into the service; callers read the refreshed messages afterwards through
        /// GetMessages.
        /// </summary>
        public async Task RefreshMessagesFromCloudAsync(CareLinkIdentity careLinkIdentity, TriggerEventSource triggerEventSource, DeviceType deviceType, UserAccountState userAccountState, CancellationToken token)
        {
            var mLifeQueryModel = new MLifeQueryModel();
            mLifeQueryModel.PageNumber = MessageFilters.PaginationFilter.PageNumber;
            mLifeQueryModel.PageSize = MessageFilters.PaginationFilter.PageSize;
            await _mLifeInboxService.GetMLifeMessagesFromCloud(careLinkIdentity, MessageFilters.SupportedLanguage, mLifeQueryModel, userAccountState.MessageBoxId, userAccountState.TenantId, token);
        }

        /// <summary>
        /// A non-Guid id is logged and ignored, so nothing is marked read.
        /// </summary>
        public void UpdateMessageAsRead(string messageId)
        {
            Guid id;
            if (!Guid.TryParse(messageId, out id))
            {
                _logger.Error("The messageId must be a Guid but is type {Type}", messageId?.GetType());
                return;
            }
            _mLifeInboxService.UpdateMessageStatusToRead(id);
        }

        /// <summary>
        /// Produces the list form of a message, where Preview holds the text and Body is emptied.
        /// </summary>
        private PatientMessage ConvertMessageWithoutDetail(MLifeMessage message)
        {
            var patientMessage = ConvertMessage(message);
            if (patientMessage == null)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(patientMessage.Body))
            {
                const string hyperlinkStartTag = "<a>";
                const string hyperlinkEndTag = "</a>";
                // The regex runs only when a literal "<a>" or "</a>" is present. It then removes
                // every anchor start tag, with its attributes, and every closing tag: "<p>See <a
                // href='x'>here</a></p>" becomes "<p>See here</p>".
                if (patientMessage.Body.Contains(hyperlinkStartTag) || patientMessage.Body.Contains(hyperlinkEndTag))
                {
                    patientMessage.Body = Regex.Replace(patientMessage.Body, @"(<[a|A][^>]*>|</[a|A]>)", "");
                }


                const string paragraphStartTag = "<p>";
                const string paragraphEndTag = "</p>";
                // Both tags must be present. Otherwise the preview is empty and the method returns
                // early, which skips the body clearing below, so the full body stays on the
                // returned message.
                if (!patientMessage.Body.Contains(paragraphStartTag) || !patientMessage.Body.Contains(paragraphEndTag))
                {
                    _logger.Error("Body does not contain a paragraph element. {Body}", patientMessage.Body);
                    patientMessage.Preview = new TranslatableString(string.Empty, needTranslation: false);
                    return patientMessage;
                }

                // The preview is the text between the first "<p>" and the first "</p>", capped at
                // 255 characters. For "<p>Hello</p>": startIndex = 0 + 3 = 3, endIndex = 8, length
                // = min(255, 5) = 5, preview "Hello".
                var startIndex = patientMessage.Body.IndexOf(paragraphStartTag) + paragraphStartTag.Length;
                var endIndex = patientMessage.Body.IndexOf(paragraphEndTag);
                var length = Math.Min(255, endIndex - startIndex);
                var bodyPreview = patientMessage.Body.Substring(startIndex, length);
                patientMessage.Preview = new TranslatableString(bodyPreview, needTranslation: false);
            }

            // A null or empty body skips preview extraction but still ends up here, so every list
            // message that reaches this line has an empty body.
            patientMessage.Body = string.Empty;
            return patientMessage;
        }

        /// <summary>
        /// Passing this to the PatientMessage ties the message to this adapter. DslValues must be a
        /// JSON array of key/value pairs; ToDictionary throws if a key repeats, and a blank value
        /// gives an empty dictionary.
        /// </summary>
        private PatientMessage ConvertMessage(MLifeMessage message)
        {
            if (message == null)
            {
                return null;
            }

            return new PatientMessage(message.Id.ToString(), new TranslatableString(message.Title, false), new TranslatableString(string.Empty, needTranslation: false), message.Body, message.Status, message.UrgencyType, message.Date, DateTime.MinValue, DateTime.MaxValue, this, new TranslatableString(message.From, false))
            {
                UrgencyToString = message.Urgency,
                AdditionalProperties = !string.IsNullOrWhiteSpace(message.DslValues) ? JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(message.DslValues).ToDictionary(x => x.Key, x => x.Value) : new Dictionary<string, string>(),
                ActionContent = message.Action,
                ActionType = message.ActionType,
                ActionParameter = message.ActionParameter
            };
        }
    }
}
