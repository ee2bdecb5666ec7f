/*
 * Serves the app notifications from a local store. DownloadAsync fetches the list through the
 * notification service, and ReceivedResponseFromCloudAsync keeps only the valid messages and
 * replaces the stored list. It then republishes the unread count and signals
 * UpdatedAppNotifications. Every query reads the whole stored list again and narrows it by each
 * message's date window and by the phone's filters. The filters set through NotificationFilters
 * are shared state: they decide the count pushed on UnreadMessageCount. That count is recomputed
 * after each save, each read mark and each filter change, always for the current UTC time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Serilog;

namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger
{
    /// <summary>
    /// The app notifications: the list downloaded from the cloud is kept with its read flags, and
    /// messages are given for a date and the phone's filters (language, clinic region, OS and its
    /// version, device model). The unread count follows the current filters.
    /// </summary>
    public class AppMessenger : IAppMessenger, IAppMessengerInternal
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly INotificationService _notificationService;
        private NotificationFilters _notificationFilters = new NotificationFilters();
        private static ILogger Logger => Log.ForContext("SourceContext", nameof(AppMessenger));

        /// <summary>
        /// The key-value storage is taken as the registration hands it in; the download time is
        /// kept with the downloaded list.
        /// </summary>
        public AppMessenger(IRepository repository, INetworkService networkService, IKeyValueStorage keyValueStorage)
        {
            _notificationRepository = new NotificationRepository(repository);
            _notificationService = new NotificationService(networkService);
        }

        /// <summary>
        /// Emits true after each stored list. It has no replay, so a subscriber sees only saves
        /// made after it subscribed.
        /// </summary>
        public Subject<bool> UpdatedAppNotifications { get; } = new Subject<bool>();

        /// <summary>
        /// Holds 0 until the first recount; a new subscriber gets the latest count at once.
        /// </summary>
        public BehaviorSubject<int> UnreadMessageCount { get; } = new BehaviorSubject<int>(0);

        public NotificationFilters NotificationFilters
        {
            get => _notificationFilters;
            set
            {
                _notificationFilters = value;
                UpdateUnreadMessageCount();
            }
        }

        public Task FetchMessagesFromCloud()
        {
            return DownloadAsync(CancellationToken.None);
        }

        public void DownloadAppNotificationJson(CancellationToken cancellationToken, Action<bool> completionHandler)
        {
            // The handler gets true only when the download ran to completion and returned true, so
            // a faulted or cancelled task or a status other than OK gives false. A body that fails
            // to parse still gives true, because that error is handled inside. The handler runs on
            // a thread-pool thread.
            _ = DownloadAsync(cancellationToken).ContinueWith(task => completionHandler?.Invoke(task.Status == TaskStatus.RanToCompletion && task.Result), TaskScheduler.Default);
        }

        void IAppMessengerInternal.ReceivedResponseFromCloudAsync(string response)
        {
            List<Message> messages;
            try
            {
                // A JSON null body gives an empty list, which then replaces the stored one. A
                // malformed body is logged and leaves the stored list, the count and the event
                // untouched.
                messages = JsonConvert.DeserializeObject<List<Message>>(response) ?? new List<Message>();
            }
            catch (JsonException ex)
            {
                Logger.Error(ex, "The app notifications could not be read");
                return;
            }

            // Messages that fail validation are left out; the valid ones are kept.
            var validMessages = messages.Where(Message.IsValid).ToList();
            Logger.Information("Received {Valid} valid of {Count} app notifications", validMessages.Count, messages.Count);
            // Saved before the recount, because the count is read back from the repository.
            _notificationRepository.SaveNotificationsToLocalDB(JsonConvert.SerializeObject(validMessages));
            UpdateUnreadMessageCount();
            UpdatedAppNotifications.OnNext(true);
        }

        public int GetNumberOfUnreadMessages(DateTime date, NotificationFilters filters)
        {
            return GetMessagesByTagAndDate(date, filters).Count(message => !message.IsRead);
        }

        public Message GetMessageDetails(int id)
        {
            // Matches on the id only, with no date or filter check; returns null when no stored
            // message has that id.
            return _notificationRepository.GetAllMessages().FirstOrDefault(message => message.MessageId == id);
        }

        public List<Message> GetMessagesByTagAndDate(DateTime date, NotificationFilters filters)
        {
            return _notificationRepository.GetAllMessages().Where(message => IsEnabledOn(message, date) && MatchesFilters(message.MessageTags, filters)).ToList();
        }

        public Message GetNonDismissibleMessagesByTagAndDate(DateTime date, NotificationFilters filters)
        {
            // Read messages are included. When several match, the one enabled latest is returned,
            // and null when none match.
            return GetMessagesByTagAndDate(date, filters).Where(message => message.TypeOfMessage == MessageType.NonDismissibleCard)
                .OrderByDescending(message => message.DateEnabled).FirstOrDefault();
        }

        public List<Message> GetDismissibleMessagesByTagAndDate(DateTime date, NotificationFilters filters)
        {
            // Only unread cards, so a card marked read drops out of this list.
            return GetMessagesByTagAndDate(date, filters).Where(message => message.TypeOfMessage == MessageType.DismissibleCard && !message.IsRead).ToList();
        }

        public void UpdateMessageStatusToRead(int messageId)
        {
            _notificationRepository.UpdateMessageStatusToRead(messageId);
            UpdateUnreadMessageCount();
        }

        public Message GetMessageDetailsByDate(int id, DateTime date)
        {
            return _notificationRepository.GetAllMessages().FirstOrDefault(message => message.MessageId == id && IsEnabledOn(message, date));
        }

        public DateTime GetLastDateTimeJsonDownloaded()
        {
            return _notificationRepository.LastUpdatedDateTime;
        }

        public void ResetLastDownloadTime()
        {
            _notificationRepository.LastUpdatedDateTime = DateTime.MinValue;
        }

        private async Task<bool> DownloadAsync(CancellationToken cancellationToken)
        {
            // Only the first response of the service's observable is awaited. A status other than
            // OK returns false and leaves the stored list as it was.
            var response = await _notificationService.GetNotificationsFromCloud(cancellationToken).FirstAsync();
            if (response.StatusCode != HttpStatusCode.OK)
            {
                Logger.Warning("App notifications download failed with {StatusCode}", response.StatusCode);
                return false;
            }

            ((IAppMessengerInternal)this).ReceivedResponseFromCloudAsync(response.ResponseContent);
            return true;
        }

        private void UpdateUnreadMessageCount()
        {
            UnreadMessageCount.OnNext(GetNumberOfUnreadMessages(DateTime.UtcNow, _notificationFilters));
        }

        private static bool IsEnabledOn(Message message, DateTime date)
        {
            // The window is half-open: a message enabled at time A and disabled at time B matches
            // A itself but not B.
            return message.DateEnabled <= date && date < message.DateDisabled;
        }

        private static bool MatchesFilters(Tags tags, NotificationFilters filters)
        {
            // Null filters match every message.
            if (filters == null)
            {
                return true;
            }

            // The language and region must be among the message's tags, ignoring case. At least
            // one of its OS entries must name the current OS and list the device model. When an OS
            // version is given, it must also lie between MinOS and MaxOS inclusive: with 14 to 16,
            // versions 14 and 16 match but 17 does not.
            return tags.SupportedLanguages.Contains(filters.SupportedLanguage, StringComparer.OrdinalIgnoreCase)
                   && tags.CareLinkRegions.Contains(filters.CareLinkRegion, StringComparer.OrdinalIgnoreCase)
                   && tags.OS.Any(os => os.TypeOfOperatingSystem == filters.CurrentOS
                                        && (filters.OSVersion == null || (filters.OSVersion >= os.MinOS && filters.OSVersion <= os.MaxOS))
                                        && os.DeviceModels.Contains(filters.DeviceModelName, StringComparer.OrdinalIgnoreCase));
        }
    }
}
