/*
 * Combines several patient message services behind one interface. Refreshes are fanned out to
 * every service at once, their cached messages are merged into one filtered, deduplicated,
 * newest-first list, and their unread counts are summed into one observable. RTL and filter
 * settings made here are pushed to every service so they stay in step, while read marking and
 * detail requests go to the message's own source service. The urgency-to-key table is static,
 * shared by all instances, and filled by the first constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Serilog;

namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging
{
    public class PatientMessageAggregateService : IPatientMessageAggregateService
    {
        private readonly List<IPatientMessageService> _patientMessageServiceList;
        private MessageFilter _messageFilter;
        private bool _isRTL = false;
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(PatientMessageAggregateService));

        /// <summary>
        /// Because this table is static, it is shared by every instance. It is filled once and only
        /// read afterwards.
        /// </summary>
        private static readonly Dictionary<MessageUrgency, string> _urgencyLocalizationDictionary = new Dictionary<MessageUrgency, string>();

        /// <summary>
        /// A null or empty service list throws ArgumentException, so every later loop over the
        /// services runs at least once.
        /// </summary>
        public PatientMessageAggregateService(List<IPatientMessageService> patientMessageServiceList)
        {
            if (patientMessageServiceList == null || !patientMessageServiceList.Any())
            {
                throw new ArgumentException(nameof(IPatientMessageService));
            }

            _patientMessageServiceList = patientMessageServiceList;
            _patientMessageServiceList.ForEach(messageService =>
            {
                // Each emission from a service triggers a full recount, and the emitted value
                // itself is not used.
                messageService.UnreadMessageCount.Subscribe(UpdateUnreadCount);
            });

            if (_urgencyLocalizationDictionary.Count == 0)
            {
                _urgencyLocalizationDictionary[MessageUrgency.Important] = PatientMessagingConstants.URGENCY_IMPORTANT;
                _urgencyLocalizationDictionary[MessageUrgency.Urgent] = PatientMessagingConstants.URGENCY_URGENT;
                _urgencyLocalizationDictionary[MessageUrgency.Informational] = PatientMessagingConstants.URGENCY_INFORMATIONAL;
            }

            //Set default value for MessageFilter
            _messageFilter = new MessageFilter
            {
                SupportedLanguage = "en"
            };

            // Set defaults
            MessageFilters = _messageFilter;
        }

        /// <summary>
        /// Holds the total unread count across all services, starting at 0. BehaviorSubject replays
        /// the latest total to new subscribers.
        /// </summary>
        public BehaviorSubject<int> UnreadMessageCount { get; } = new BehaviorSubject<int>(0);

        public bool IsRTL
        {
            get => _isRTL;
            // The field is assigned inside the loop. Since the list is never empty, the value is
            // always stored, and every service gets the same setting.
            set
            {
                _patientMessageServiceList.ForEach(service =>
                {
                    service.IsRTL = _isRTL = value;
                });
            }
        }

        public MessageFilter MessageFilters
        {
            get => _messageFilter;
            // Every service receives the same filter instance, so a change to its properties is
            // seen by all of them.
            set
            {
                _patientMessageServiceList.ForEach(service =>
                {
                    service.MessageFilters = _messageFilter = value;
                });
            }
        }

        /// <summary>
        /// Marking the message read on its source is requested before the detail is fetched, so it
        /// happens even if the fetch fails.
        /// </summary>
        public Task<PatientMessage> GetMessageDetail(IPatientMessageService source, string messageId, CareLinkIdentity carelinkIdentity, UserAccountState userAccountState)
        {
            UpdateMessageAsRead(source, messageId);

            return source.GetMessageDetail(messageId, carelinkIdentity, userAccountState);
        }

        /// <summary>
        /// Refreshes first, then returns the first PageNumber × PageSize merged messages, so each
        /// page includes all earlier ones. For example, page 3 with size 10 returns up to 30
        /// messages. The filter is read before the await, so a change made during the refresh is
        /// not used.
        /// </summary>
        public async Task<IList<PatientMessage>> GetPagedMessage(CareLinkIdentity carelinkIdentity, TriggerEventSource triggerSource, bool hasNetworkAccess, bool hasUserLoggedIn, DeviceType deviceType, UserAccountState userAccountState, CancellationToken token)
        {
            var paginationFilter = _messageFilter.PaginationFilter;
            await RefreshMessagesFromCloudAsync(carelinkIdentity, triggerSource, hasNetworkAccess, hasUserLoggedIn, deviceType, userAccountState, token);
            return GetMessages().ToList().Take(paginationFilter.PageNumber * paginationFilter.PageSize).ToList();
        }

        /// <summary>
        /// Concatenates every service's cached messages and keeps those valid for the list and
        /// active now, meaning DateEnabled ≤ UtcNow ≤ DateDisabled. Duplicates are removed through
        /// PatientMessage.Equals and GetHashCode, and the rest are sorted newest CreatedOn first.
        /// </summary>
        public IEnumerable<PatientMessage> GetMessages()
        {
            List<PatientMessage> result = new List<PatientMessage>();

            result = _patientMessageServiceList
                .Aggregate(
                    result,
                    (current, patientMessageService) => current.Concat(patientMessageService.GetMessages()).ToList());

            var messages = result
                .Where(pm => pm.IsValidForMessageList())
                .Where(message =>
                    message.DateEnabled <= DateTime.UtcNow &&
                    message.DateDisabled >= DateTime.UtcNow)
                .Distinct()
                .OrderByDescending(patientMessage => patientMessage.CreatedOn)
                .ToList();

            return messages;
        }

        public void UpdateMessageAsRead(IPatientMessageService source, string messageId)
        {
            source.UpdateMessageAsRead(messageId);
        }

        public async Task RefreshMessagesFromCloudAsync(
            CareLinkIdentity carelinkIdentity,
            TriggerEventSource triggerSource,
            bool hasNetworkAccess,
            bool hasUserLoggedIn,
            DeviceType deviceType,
            UserAccountState userAccountState,
            CancellationToken token)
        {
            // Nothing is refreshed without network access and a logged-in user.
            if (hasNetworkAccess && hasUserLoggedIn)
            {
                List<Task> messageDownloadTasks = new List<Task>();
                foreach (var service in _patientMessageServiceList)
                {
                    // All service refreshes are started before any is awaited, so they run
                    // concurrently.
                    messageDownloadTasks.Add(service.RefreshMessagesFromCloudAsync(carelinkIdentity, triggerSource, deviceType, userAccountState, token));
                }

                // Tasks already cancelled when collected are logged and left out of WhenAll, so
                // they do not make the await throw. A task cancelled after this point still does.
                if (messageDownloadTasks.Any(messageTask => messageTask.Status.Equals(TaskStatus.Canceled)))
                {
                    _logger.Information("Excluding {Count} message download cancelled tasks from execution", messageDownloadTasks.Count(messageTask => messageTask.Status.Equals(TaskStatus.Canceled)));
                }

                await Task.WhenAll(messageDownloadTasks.Where(messageTask => messageTask.Status != TaskStatus.Canceled));
            }
        }

        /// <summary>
        /// Returns the localization key for an urgency, or an empty string when the urgency has no
        /// key.
        /// </summary>
        public string GetLocalizedKeyForUrgency(MessageUrgency urgency)
        {
            return _urgencyLocalizationDictionary.ContainsKey(urgency)
                ? _urgencyLocalizationDictionary[urgency]
                : string.Empty;
        }

        /// <summary>
        /// Picks the highest unread urgency among the listed messages: Urgent if any, otherwise
        /// Important. Informational is also returned when nothing is unread.
        /// </summary>
        public MessageUrgency GetPrioritiesForBannerToDisplay()
        {
            var result = GetMessages().ToList();
            if (result.Any(str => !str.IsRead && str.Urgency == MessageUrgency.Urgent))
            {
                return MessageUrgency.Urgent;
            }

            if (result.Any(str => !str.IsRead && str.Urgency == MessageUrgency.Important))
            {
                return MessageUrgency.Important;
            }

            return MessageUrgency.Informational;
        }

        /// <summary>
        /// The total is recomputed from every service's current value, so one service's update
        /// cannot drop the others' counts.
        /// </summary>
        private void UpdateUnreadCount(int values)
        {
            var count = 0;
            foreach (var service in _patientMessageServiceList)
            {
                count = count + service.UnreadMessageCount.Value;
            }

            UnreadMessageCount.OnNext(count);
        }
    }
}
