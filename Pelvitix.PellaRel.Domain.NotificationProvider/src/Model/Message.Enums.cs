namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model
{
    /// <summary>
    /// Type of the hyperlink.
    /// </summary>
    public enum LinkType
    {
        /// <summary>
        /// Enum for external URL.
        /// </summary>
        External = 0,
    }

    /// <summary>
    /// Type of the Messages.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// Default message.
        /// </summary>
        Generic = 0,

        /// <summary>
        /// Dismissable message.
        /// </summary>
        DismissibleCard = 1,

        /// <summary>
        /// Non dismissable message.
        /// </summary>
        NonDismissibleCard = 2,
    }
}
