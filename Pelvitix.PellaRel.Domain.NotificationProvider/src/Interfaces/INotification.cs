using System;
using System.Collections.Generic;
using System.Threading;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Infrastructure.Network;

namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces
{
    /// <summary>
    /// Notification repository interface.
    /// </summary>
    internal interface INotificationRepository
    {
        /// <summary>
        /// Gets or sets LastUpdatedDateTime.
        /// </summary>
        DateTime LastUpdatedDateTime { get; set; }

        /// <summary>
        /// This method will save the notification to local database.
        /// </summary>
        /// <param name="messagesJson">messagesJson.</param>
        void SaveNotificationsToLocalDB(string messagesJson);

        /// <summary>
        /// This method will update the notification to read status.
        /// </summary>
        /// <param name="messageId">messageId.</param>
        void UpdateMessageStatusToRead(int messageId);

        /// <summary>
        /// Get all notifications from Database.
        /// </summary>
        /// <returns>List of messages.</returns>
        List<Message> GetAllMessages();
    }

    /// <summary>
    /// Notification service interface.
    /// </summary>
    internal interface INotificationService
    {
        /// <summary>
        /// This method will get notifications from Gateway service.
        /// </summary>
        /// <param name="cancellationToken">cancellationToken.</param>
        /// <returns>IObservable result.</returns>
        IObservable<ApiRawResult> GetNotificationsFromCloud(CancellationToken cancellationToken);
    }
}
