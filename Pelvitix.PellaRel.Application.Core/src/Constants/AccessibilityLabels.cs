namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Automation ids of views built in code.
    /// </summary>
    public static class AccessibilityLabels
    {
        public const string LinksDetailsContainerId = "LinksDetailsContainerId";
    }
}
