namespace PerformanceDataTracker.Model
{
    /// <summary>
    /// Persisted as an integer, so the order of these members must not change even for flows no
    /// longer used.
    /// </summary>
    public enum FlowType
    {
        /// <summary>
        /// Kept so rows already stored with this value still map to it.
        /// </summary>
        MimicPush, // Expired - Used during SMS push.  Hence out of support
        SilentPush,
        ManualTransmission, // User Initiated Upload - use TransmitterId as key
        AlertUuid, // Alert from PnS with UUID.  Device is paired or single device is available
    }
}
