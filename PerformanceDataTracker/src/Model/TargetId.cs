namespace PerformanceDataTracker.Model
{
    /// <summary>
    /// Tells mapping calls which ID field of a transaction a GUID fills in.
    /// </summary>
    public enum TargetId
    {
        /// <summary>
        /// Used when there is no push or correlation ID to map.
        /// </summary>
        None, // manual transmission has only start time
        PushId, // all other flows will generic push ID
        CorrelationId, // Silent push will have Cor. Id
    }
}
