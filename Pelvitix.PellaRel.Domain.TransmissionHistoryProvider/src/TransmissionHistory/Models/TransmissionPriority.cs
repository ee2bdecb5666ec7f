namespace TransmissionHistory.Models
{
    /// <summary>
    /// provide transmission priority details
    /// </summary>
    public enum TransmissionPriority
    {
        /// <summary>
        /// for Low Priority transmission message
        /// </summary>
        Low,


        /// <summary>
        /// for medium Priority transmission message
        /// </summary>
        Medium,



        /// <summary>
        /// for high Priority transmission message
        /// </summary>
        High
    }
}
