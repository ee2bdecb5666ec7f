namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Y-axis texts and translation keys of the active movement graph; keys are the member's name.
    /// </summary>
    public static class ActiveMovementConstants
    {
        public const string ActivityDurationHours = "ActivityDurationHours";

        public const string Three = "3";

        public const string One = "1";

        public const string Zero = "0";

        /// <summary>No unit text.</summary>
        public const string Empty = "";

        public const string DateFormat = "DateFormat";

        public const string DateAndMonthFormat = "DateAndMonthFormat";
    }
}
