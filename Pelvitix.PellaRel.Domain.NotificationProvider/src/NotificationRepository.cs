/*
 * Persists notification data in two tables. One table stores the whole downloaded message JSON in
 * a single row stamped with its download time, and the other holds one row per message id marked
 * read. Saving first deletes the stored JSON row by its TimeOfDownload and then inserts the new
 * one, which keeps at most one row. GetAllMessages deserializes that payload and sets IsRead from
 * the read table. Write and read failures are logged rather than thrown, except in the
 * LastUpdatedDateTime property.
 */
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Repository = Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Repository.Model;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using Model = Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;

namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger
{
    internal class NotificationRepository : INotificationRepository
    {
        private readonly IRepository _repository;

        /// <summary>
        /// Creates both tables at construction, so the other members can assume they exist.
        /// </summary>
        public NotificationRepository(IRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            _repository = repository;
            _repository.CreateDatabaseTable<Repository::Model.Message>();
            _repository.CreateDatabaseTable<Repository::Model.MessagesRead>();
        }

        /// <summary>
        /// Builds a new logger tagged with the class name on each access.
        /// </summary>
        private static ILogger Logger
        {
            get
            {
                return Log.ForContext("SourceContext", nameof(NotificationRepository));
            }
        }

        DateTime INotificationRepository.LastUpdatedDateTime
        {
            get
            {
                var message = GetMessageJsonContentFromDB();

                if (message != null)
                {
                    return message.TimeOfDownload;
                }

                // DateTime.MinValue means nothing has been downloaded yet.
                return DateTime.MinValue;
            }

            // Keeps the existing payload and changes only its time. With no stored row, it saves
            // an empty JSON array, which GetAllMessages reads back as an empty list.
            set
            {
                var message = GetMessageJsonContentFromDB();

                if (message != null)
                {
                    message.TimeOfDownload = value;
                    SaveMessageJsonContentToDB(message);
                }
                else
                {
                    Repository::Model.Message newMessage = new Repository::Model.Message() { JSONPayload = "[]", TimeOfDownload = value };
                    SaveMessageJsonContentToDB(newMessage);
                }
            }
        }

        void INotificationRepository.SaveNotificationsToLocalDB(string messagesJson)
        {
            try
            {
                // Replaces the stored payload and stamps it with the current UTC time.
                SaveMessageJsonContentToDB(new Repository::Model.Message { JSONPayload = messagesJson, TimeOfDownload = DateTime.UtcNow });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while saving notification data to repository");
            }
        }

        void INotificationRepository.UpdateMessageStatusToRead(int messageId)
        {
            try
            {
                Logger.Information("Updating Message ID {MessageId} to read", messageId);
                Repository::Model.MessagesRead message = new Repository::Model.MessagesRead() { IsRead = true, MessageID = messageId };
                // Adds or updates a read marker for this id. The downloaded JSON itself is not
                // changed.
                _repository.InsertOrUpdateEntry(message);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while updating unread flag of message in repository");
            }
        }

        /// <summary>
        /// Returns an empty list when nothing is stored, when the payload deserializes to null, or
        /// when deserialization throws.
        /// </summary>
        List<Model::Message> INotificationRepository.GetAllMessages()
        {
            var messages = new List<Model::Message>();

            try
            {
                var messageString = GetMessageJsonContentFromDB();
                if (messageString != null)
                {
                    messages = JsonConvert.DeserializeObject<List<Model::Message>>(messageString.JSONPayload) ?? new List<Model::Message>();

                    var readMessages = GetAllReadMessageIDs();
                    if (readMessages != null && readMessages.Count > 0)
                    {
                        foreach (var message in messages)
                        {
                            if (readMessages.Contains(message.MessageId))
                            {
                                message.IsRead = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while retrieving all Messages from repository");
            }

            return messages;
        }

        /// <summary>
        /// Deletes the first stored row, looked up by its TimeOfDownload value, before inserting
        /// the replacement. This keeps a single payload row even when the download time changes.
        /// </summary>
        private void SaveMessageJsonContentToDB(Repository::Model.Message messageJson)
        {
            var oldMessageResult = _repository.GetAllEntries<Repository::Model.Message>();
            if (oldMessageResult != null && oldMessageResult.Count > 0)
            {
                var primaryKey = oldMessageResult[0].TimeOfDownload;
                _repository.DeleteEntry<Repository::Model.Message>(primaryKey);
            }

            _repository.InsertOrUpdateEntry(messageJson);
        }

        /// <summary>
        /// Returns the first stored payload row, or null when the table is empty.
        /// </summary>
        private Repository::Model.Message GetMessageJsonContentFromDB()
        {
            var messageResult = _repository.GetAllEntries<Repository::Model.Message>();
            if (messageResult != null && messageResult.Count > 0)
            {
                return messageResult[0];
            }

            return null;
        }

        private List<int> GetAllReadMessageIDs()
        {
            return _repository.GetAllEntries<Repository::Model.MessagesRead>().Select(msg => msg.MessageID).ToList();
        }
    }
}
