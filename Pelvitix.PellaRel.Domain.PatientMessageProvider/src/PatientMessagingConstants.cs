/*
 * Lookup keys for the transmission message title and preview, the sender labels and the urgency
 * labels. The aggregate service maps each MessageUrgency value to one of the three URGENCY keys.
 */
namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging
{
    public static class PatientMessagingConstants
    {
        public const string TRANSMISSION_TITLE = "messages_transmissions_title";
        public const string TRANSMISSION_PREVIEW = "messages_transmissions_preview";
        public const string FROM_PELVITIX = "messages_from_pelvitix";
        public const string FROM_CLINIC = "messages_from_clinic";
        public const string URGENCY_IMPORTANT = "urgency_important";
        public const string URGENCY_URGENT = "urgency_urgent";
        public const string URGENCY_INFORMATIONAL = "urgency_informational";
    }
}
