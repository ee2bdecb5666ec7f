namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Translation keys (also AutomationIds) of the transmission history calendar; each value is the member's name.
    /// </summary>
    public static class TransmissionHistoryConstants
    {
        public const string TranslatedNoData = "TranslatedNoData";

        public const string TranslatedUploadedData = "TranslatedUploadedData";
    }
}
