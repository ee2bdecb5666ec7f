namespace Pelvitix.PellaRel.Domain.Utils
{
    /// <summary>
    /// App-wide values: an entry length, an event name and an AutomationId.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>The longest e-mail address (RFC 5321 path limit).</summary>
        public const int EmailEntryMaxChars = 254;

        /// <summary>An event name (EventToCommandBehavior.EventName).</summary>
        public const string TextChanged = "TextChanged";

        public const string HEART_RATE_PDS_ONBOARDING = "HEART_RATE_PDS_ONBOARDING";
    }
}
