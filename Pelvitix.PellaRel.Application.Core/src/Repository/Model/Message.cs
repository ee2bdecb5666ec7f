using System;
using SQLite;

namespace Pelvitix.PellaRel.Infrastructure.Repository.Model
{
    /// <summary>
    /// The downloaded app-notification list, kept as its JSON text with the time of download.
    /// </summary>
    public class Message
    {
        [PrimaryKey]
        public DateTime TimeOfDownload { get; set; }

        public string JSONPayload { get; set; }
    }

    /// <summary>
    /// The read flag of one app notification.
    /// </summary>
    public class MessagesRead
    {
        [PrimaryKey]
        public int MessageID { get; set; }

        public bool IsRead { get; set; }
    }
}
