namespace Pelvitix.PellaRel.Application.Core.Localization
{
    /// <summary>
    /// The symptom journal's translation keys (see AppResources.resx); each value is its key.
    /// </summary>
    public static partial class SymptomJournalResources
    {
        public const string None = nameof(None);

        public const string SymptomDeleteAlertMessage2 = nameof(SymptomDeleteAlertMessage2);

        public const string SymptomJournalEntryError = nameof(SymptomJournalEntryError);

        public const string ApproxSymptomTime = nameof(ApproxSymptomTime);

        public const string ApproxSymptomTimeUnknown = nameof(ApproxSymptomTimeUnknown);

        /// <summary>
        /// Used as a format string for a symptom time; it has no placeholder.
        /// </summary>
        public const string Time = nameof(Time);
    }
}
