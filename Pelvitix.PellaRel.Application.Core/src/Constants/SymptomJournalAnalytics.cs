namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Analytics keys of the symptom journal; each value is the member's name.
    /// </summary>
    public static class SymptomJournalAnalytics
    {
        public static class TrackerKeys
        {
            public static class MySymptoms
            {
                public const string MyVitalsEventId = "MyVitalsEventId";

                public const string DescriptionName = "DescriptionName";

                public const string SymptomAdded = "SymptomAdded";

                public static class SymptomsSaveEvent
                {
                    public const string SaveSymptomInfo = "SaveSymptomInfo";
                }
            }
        }
    }
}
