/*
 * Because these are const, every use compiles to the literal string, so changing a value changes
 * every AutomationId that uses the member once the code is rebuilt, and a lookup by string must
 * match exactly.
 */
namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// AutomationIds of the symptom marking popups; each value is the member's name.
    /// </summary>
    public static class AccessibilityIdentifierConstants
    {
        public const string BtnExit = "BtnExit";

        public const string DescriptionText = "DescriptionText";

        public const string ImageAlertTriangle = "ImageAlertTriangle";

        public const string ImageErrorOccuredAlert = "ImageErrorOccuredAlert";

        public const string NoButtonText = "NoButtonText";

        public const string NoConnectivityDescription = "NoConnectivityDescription";

        public const string NoConnectivityTitle = "NoConnectivityTitle";

        public const string TitleText = "TitleText";

        public const string YesCancel = "YesCancel";
    }
}
