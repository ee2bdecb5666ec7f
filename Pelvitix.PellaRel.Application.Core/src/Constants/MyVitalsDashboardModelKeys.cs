namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Keys and day formats of the My Vitals dashboard.
    /// </summary>
    public static class MyVitalsDashboardModelKeys
    {
        public const string HeartRateHistoryTitle = "HeartRateHistoryTitle";

        public const string DayTabTitle = "DayTabTitle";

        /// <summary>The day of the month as a one-digit format.</summary>
        public const string DayOneDigit = "d";

        /// <summary>The day of the month as a two-digit format.</summary>
        public const string DayTwoDigit = "dd";
    }
}
