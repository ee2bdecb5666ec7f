/*
 * Declares the messenger that downloads notification JSON from the cloud, stores it, and serves
 * messages filtered by date and NotificationFilters. It also tracks read state and the unread
 * count, and reports updates through Rx subjects.
 */
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces
{
    public interface IAppMessenger
    {
        // subject when messages are updated
        Subject<bool> UpdatedAppNotifications { get; }

        /// <summary>
        /// As a BehaviorSubject it keeps the latest count and replays it to each new subscriber;
        /// the adapter exposes this same instance.
        /// </summary>
        BehaviorSubject<int> UnreadMessageCount { get; }

        /// <summary>
        /// The adapter assigns its shared filters instance here whenever MessageFilters changes.
        /// </summary>
        NotificationFilters NotificationFilters { get; set; }

        Task FetchMessagesFromCloud();

        int GetNumberOfUnreadMessages(DateTime date, NotificationFilters filters);

        Message GetMessageDetails(int id);

        /// <summary>
        /// The adapter calls this with the current UTC time and converts every returned message.
        /// </summary>
        List<Message> GetMessagesByTagAndDate(DateTime date, NotificationFilters filters);

        Message GetNonDismissibleMessagesByTagAndDate(DateTime date, NotificationFilters filters);

        List<Message> GetDismissibleMessagesByTagAndDate(DateTime date, NotificationFilters filters);

        void UpdateMessageStatusToRead(int messageId);

        Message GetMessageDetailsByDate(int id, DateTime date);

        DateTime GetLastDateTimeJsonDownloaded();

        void DownloadAppNotificationJson(System.Threading.CancellationToken cancellationToken, Action<bool> completionHandler);

        void ResetLastDownloadTime();
    }
}
