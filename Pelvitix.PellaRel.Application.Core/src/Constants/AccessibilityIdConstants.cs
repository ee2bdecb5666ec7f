namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// AutomationIds of the transmission history calendar; each value is the member's name.
    /// </summary>
    public static class AccessibilityIdConstants
    {
        public const string FooterIndicatorGrayEllipse = "FooterIndicatorGrayEllipse";

        public const string FooterIndicatorGreenEllipse = "FooterIndicatorGreenEllipse";
    }
}
