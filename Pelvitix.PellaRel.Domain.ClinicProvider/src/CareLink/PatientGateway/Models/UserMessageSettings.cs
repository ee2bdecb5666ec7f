namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// How the patient gateway sends the patient its messages, which ways it offers, and whether
    /// the patient's address and phone are verified.
    /// </summary>
    public class UserMessageSettings
    {
        public MessagePreferences MessagePreferences { get; set; } = new MessagePreferences();

        public MessageDeliveryMethod[] SupportedMessageDeliveryMethods { get; set; }

        public bool IsEmailVerified { get; set; }

        public bool IsSmsVerified { get; set; }
    }

    /// <summary>
    /// The ways the patient chose to get messages.
    /// </summary>
    public class MessagePreferences
    {
        public bool Email { get; set; }

        public bool Sms { get; set; }

        public bool Push { get; set; }
    }

    public enum MessageDeliveryMethod
    {
        Email,
        Sms,
        Push,
    }
}
