namespace Pelvitix.PellaRel.Application.Content.Resources
{
    /// <summary>
    /// Translation keys of the My Vitals graphs; each value is the member's name.
    /// </summary>
    public static class TranslationKeys
    {
        public const string Common_PellaRelDateFormat = "Common_PellaRelDateFormat";

        public const string Common_PellaRelDateFormatEEE = "Common_PellaRelDateFormatEEE";

        public const string Common_VariancePopupLastWeek = "Common_VariancePopupLastWeek";

        public const string Common_VariancePopupYesterday = "Common_VariancePopupYesterday";
    }
}
