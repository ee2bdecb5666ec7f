/*
 * Describes one notification message as deserialized by Newtonsoft.Json, where missing
 * JsonRequired members make deserialization fail, together with the checks a message must pass.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model
{
    using System;
    using System.Collections.Generic;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
    using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class Message
    {
        [JsonRequired]
        public int MessageId { get; set; }

        [JsonRequired]
        public DateTime DateEnabled { get; set; }

        [JsonRequired]
        public DateTime DateDisabled { get; set; }

        [JsonRequired]
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageType TypeOfMessage { get; set; }

        [JsonRequired]
        public List<MessageBody> Body { get; set; }

        [JsonRequired]
        public Tags MessageTags { get; set; }

        /// <summary>
        /// Optional in JSON. ConvertMessage in the adapter derives it from IsUrgent when it is
        /// absent.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageUrgency? Urgency { get; set; }

        [JsonRequired]
        public bool IsSharable { get; set; }

        public bool IsUrgent { get; set; }

        /// <summary>
        /// Never read from or written to JSON. NotificationRepository sets it from its read-message
        /// table.
        /// </summary>
        [JsonIgnore]
        public bool IsRead { get; set; }

        /// <summary>
        /// Requires DateEnabled to be strictly earlier than DateDisabled, so equal dates fail. It
        /// also requires a non-negative id, at least one body, every body valid, and valid tags. It
        /// stops at the first failure.
        /// </summary>
        internal static bool IsValid(Message message)
        {
            if (message == null)
            {
                return false;
            }

            if (message.DateEnabled >= message.DateDisabled)
            {
                return false;
            }

            if (message.MessageId < 0 || message.MessageId > int.MaxValue)
            {
                return false;
            }

            if (message.Body.Count < 1)
            {
                return false;
            }

            foreach (var body in message.Body)
            {
                if (!MessageBody.IsValid(body))
                {
                    return false;
                }
            }

            if (!Tags.IsValid(message.MessageTags))
            {
                return false;
            }

            return true;
        }
    }
}
