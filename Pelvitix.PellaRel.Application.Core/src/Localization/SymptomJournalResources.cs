/*
 * Builds a fresh ordered list of localized symptom-time options, each paired with an integer key,
 * and stores it in the static property as well as returning it. Strings are resolved through the
 * translation helper on every call, so calling again picks up whatever the helper currently
 * returns.
 */
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;

namespace Pelvitix.PellaRel.Application.Core.Localization
{
    public static partial class SymptomJournalResources
    {
        public const int SymptomTimeMaxCount = 8;

        /// <summary>
        /// Holds the list from the latest GetSystemTimeOptions call; the setter is public, so other
        /// code can replace it.
        /// </summary>
        public static List<KeyValuePair<int, string>> SystemDateTimeOptions { get; set; }

        static SymptomJournalResources()
        {
            // Starts empty so reads before the first build see an empty list, not null.
            SystemDateTimeOptions = [];
        }

        public static List<KeyValuePair<int, string>> GetSystemTimeOptions()
        {
            // Keys run consecutively from 1, giving the ten entries keys 1 to 10.
            int index = 1;
            SystemDateTimeOptions = [];
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.Localize("SingleDateOfSymptom")));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.Localize("AroundThisTimeOfDay")));

            // Plural forms for counts 1 to 8 take keys 3 to 10, so count n gets key n+2.
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 1)));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 2)));

            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 3)));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 4)));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 5)));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 6)));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index++, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 7)));
            SystemDateTimeOptions.Add(new KeyValuePair<int, string>(index, TranslateExtensionForViewModel.GetPluralStringForKey("TodString", 8)));

            // Returns the same instance the property now holds, so edits by the caller show
            // through the property.
            return SystemDateTimeOptions;
        }
    }
}
