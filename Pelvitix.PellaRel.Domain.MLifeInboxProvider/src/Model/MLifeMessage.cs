using System;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using SQLite;

namespace Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Model
{
    /// <summary>
    /// One message of the patient's mLife message box, as downloaded and as kept on the phone.
    /// </summary>
    public class MLifeMessage
    {
        [PrimaryKey]
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        public string BodyFormat { get; set; }

        public MessageStatus Status { get; set; }

        public MessageUrgency UrgencyType { get; set; }

        public string Urgency { get; set; }

        public DateTime Date { get; set; }

        public string From { get; set; }

        /// <summary>
        /// Extra values of the message, as a JSON list of key and value pairs.
        /// </summary>
        public string DslValues { get; set; }

        public string Action { get; set; }

        public MessageActionType ActionType { get; set; }

        public string ActionParameter { get; set; }

        public MInboxMessageType MessageType { get; set; }

        public string Language { get; set; }

        public string Type { get; set; }

        public string MessagePriority { get; set; }

        public DateTime ReadTime { get; set; }

        public DateTime ModifyTime { get; set; }

        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Set when the message was changed on the phone, such as read.
        /// </summary>
        public bool IsDirty { get; set; }
    }

    /// <summary>
    /// The page of messages asked for.
    /// </summary>
    public class MLifeQueryModel
    {
        public int PageNumber { get; set; }

        public int PageSize { get; set; }
    }

    public enum MInboxMessageType
    {
        None,
        TransmissionReview,
    }
}
