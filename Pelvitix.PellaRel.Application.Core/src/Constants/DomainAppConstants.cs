namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Culture and translation keys of the symptom summary.
    /// </summary>
    public static class DomainAppConstants
    {
        /// <summary>Looked for in the current culture's name.</summary>
        public const string CultureInfoForArabic = "ar";

        public const string DateFormatString = "DateFormatString";
    }
}
