/*
 * Keeps inbox messages in a local database table and records when a downloaded batch was last
 * saved in secure key-value storage. SaveMessages merges a batch: unknown ids are inserted, and
 * known ids are overwritten field by field. The merge keeps a locally set status unless it is
 * Unknown, and keeps read-time changes still flagged dirty. UpdateMessageStatusToRead sets that
 * flag when a message is read locally, so the next merge does not undo it. Analytics events are
 * sent only for TransmissionReview messages, on first receipt and on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Interfaces;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Model;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Serilog;

namespace Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox
{
    public class MLifeInboxRepository : IMLifeInboxRepository
    {
        private const string KEY_MLIFEMESSAGE_DOWNLOADED_DATETIME = "mLifeMessagesDownloadedDateTime";
        private readonly IRepository _repository;
        private readonly IKeyValueStorage _keyValueStorage;
        private readonly ILogger _logger = Log.ForContext("SourceContext", nameof(MLifeInboxRepository));

        /// <summary>
        /// The key-value storage is resolved from the application container, so IKeyValueStorage
        /// must be registered before this runs. The message table is created here, before any read
        /// or write.
        /// </summary>
        public MLifeInboxRepository(IRepository repository)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _keyValueStorage = Infrastructure.Utilities.ApplicationContainer.ApplicationContainer.Resolve<IKeyValueStorage>();
            _repository.CreateDatabaseTable<MLifeMessage>();
        }

        /// <summary>
        /// Stored in the secure store under a fixed key. SaveMessages sets it to the current UTC
        /// time after a batch is merged.
        /// </summary>
        public DateTime LastUpdatedDateTime
        {
            get => _keyValueStorage.GetSecureValue<DateTime>(KEY_MLIFEMESSAGE_DOWNLOADED_DATETIME);
            set
            {
                _logger.Debug("LastDatetimeDownloaded: Setting last downloaded Time: {LastDateTimeDownloaded}", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                _keyValueStorage.PutSecureValue(value, KEY_MLIFEMESSAGE_DOWNLOADED_DATETIME);
            }
        }

        public void SaveMessages(IEnumerable<MLifeMessage> incomingMessages)
        {
            // Stored entries are loaded once before the loop. Each incoming message is then
            // matched by Id with a linear scan, which costs one pass over the stored entries for
            // each incoming message.
            var storedMessages = _repository.GetAllEntries<MLifeMessage>();

            foreach (var incomingMessage in incomingMessages)
            {
                var existingMessage = storedMessages.FirstOrDefault(m => m.Id == incomingMessage.Id);
                // A new message is stored exactly as received, including its status and dirty
                // flag.
                if (existingMessage == null)
                {
                    _repository.AddEntry(incomingMessage);
                    if (incomingMessage.MessageType == MInboxMessageType.TransmissionReview)
                    {
                        PellaRelAnalytics.PendoTrackEvent("Patient Message Received", new Dictionary<string, string>()
                        {
                            { "Message_Type", incomingMessage.MessageType.ToString() },
                            { "Action_Required", incomingMessage.ActionType.ToString() }
                        });
                    }
                }
                else
                {
                    // A status already set locally, such as Read, wins over the cloud value; only
                    // Unknown is replaced.
                    if (existingMessage.Status == Domain.PatientMessageProvider.PatientMessaging.Model.MessageStatus.Unknown)
                    {
                        existingMessage.Status = incomingMessage.Status;
                    }
                    existingMessage.Language = incomingMessage.Language;
                    existingMessage.Type = incomingMessage.Type;
                    existingMessage.MessageType = incomingMessage.MessageType;
                    existingMessage.MessagePriority = incomingMessage.MessagePriority;
                    existingMessage.From = incomingMessage.From;
                    existingMessage.Date = incomingMessage.Date;
                    existingMessage.UrgencyType = incomingMessage.UrgencyType;
                    existingMessage.Urgency = incomingMessage.Urgency;
                    existingMessage.Title = incomingMessage.Title;
                    existingMessage.BodyFormat = incomingMessage.BodyFormat;
                    existingMessage.Body = incomingMessage.Body;
                    existingMessage.ActionType = incomingMessage.ActionType;
                    existingMessage.Action = incomingMessage.Action;
                    // Read time, modify time and the dirty flag are taken from the cloud
                    // unless a local change set by UpdateMessageStatusToRead is still pending.
                    if (!existingMessage.IsDirty)
                    {
                        existingMessage.ReadTime = incomingMessage.ReadTime;
                        existingMessage.ModifyTime = incomingMessage.ModifyTime;
                        existingMessage.IsDirty = incomingMessage.IsDirty;
                    }
                    existingMessage.DslValues = incomingMessage.DslValues;
                    existingMessage.ActionParameter = incomingMessage.ActionParameter;
                    // CreateTime and Id are not among the copied fields, so the stored values are
                    // kept.
                    _repository.InsertOrUpdateEntry(existingMessage);
                }
            }
            // This is reached only after every message has been written. An exception in the loop
            // leaves the previous timestamp in place.
            LastUpdatedDateTime = DateTime.UtcNow;
        }

        public void UpdateMessageStatusToRead(Guid messageId)
        {
            try
            {
                var message = _repository.GetEntry<MLifeMessage>(messageId);
                // An already-read message returns here, so its first ReadTime is kept and no
                // second read event is sent.
                if (message.Status == Domain.PatientMessageProvider.PatientMessaging.Model.MessageStatus.Read)
                {
                    return;
                }

                _logger.Information("Updating Message ID {MessageId} to read", messageId);
                message.Status = Domain.PatientMessageProvider.PatientMessaging.Model.MessageStatus.Read;
                message.ReadTime = DateTime.UtcNow;
                message.ModifyTime = DateTime.UtcNow;
                // The dirty flag makes SaveMessages keep ReadTime, ModifyTime and the flag itself
                // while the local change is pending.
                message.IsDirty = true;
                _repository.InsertOrUpdateEntry(message);

                if (message.MessageType == MInboxMessageType.TransmissionReview)
                {
                    PellaRelAnalytics.PendoTrackEvent("Patient Message Read", new Dictionary<string, string>()
                    {
                        { "Message_Type", message.MessageType.ToString() },
                        { "Action_Required", message.ActionType.ToString() },
                        { "Time_To_Read", (message.ReadTime - message.CreateTime.ToUniversalTime()).ToString(@"d\:hh\:mm\:ss") }
                    });
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while updating unread flag of message in repository");
            }
        }

        /// <summary>
        /// A null result or an exception both give an empty list, so callers never receive null.
        /// </summary>
        public List<MLifeMessage> GetAllMessages()
        {
            try
            {
                return _repository.GetAllEntries<MLifeMessage>() ?? new List<MLifeMessage>();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while retrieving all Messages from repository");
            }
            return new List<MLifeMessage>();
        }

        /// <summary>
        /// Unlike the methods above, this has no exception handling; repository errors reach the
        /// caller.
        /// </summary>
        public MLifeMessage GetMessage(Guid messageId)
        {
            return _repository.GetEntry<MLifeMessage>(messageId);
        }

        /// <summary>
        /// Only the table is emptied; LastUpdatedDateTime keeps its stored value.
        /// </summary>
        public void ClearAllMessages()
        {
            _repository.ClearAllEntries<MLifeMessage>();
        }
    }
}
