namespace TransmissionHistory.Models
{
    /// <summary>
    /// Provides transmission message type
    /// </summary>
    public enum TransmissionType
    {
        /// <summary>
        /// For Review type transmission message
        /// </summary>
        Review,


        /// <summary>
        /// For Transmission type transmission message
        /// </summary>
        Transmission,

        /// <summary>
        /// For Notification type transmission message
        /// </summary>
        Notification
    }
}
