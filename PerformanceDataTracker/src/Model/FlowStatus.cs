/*
 * Lists a flow's three states; InProgress, value zero, is the default.
 */
namespace PerformanceDataTracker.Model
{
    public enum FlowStatus
    {
        InProgress,
        Completed,
        FailedInBetween
    }
}
