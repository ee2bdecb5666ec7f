namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Analytics event names; each value is the member's name.
    /// </summary>
    public static class AnalyticsConstant
    {
        public const string CancelSymptomEvent = "CancelSymptomEvent";
    }
}
