namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    public enum MessageStatus
    {
        Unknown,
        Unread,
        Read,
    }

    /// <summary>
    /// How urgent a message is, from least to most.
    /// </summary>
    public enum MessageUrgency
    {
        Informational,
        Important,
        Urgent,
    }

    /// <summary>
    /// What a message asks the patient to do.
    /// </summary>
    public enum MessageActionType
    {
        None,
    }

    public enum OSType
    {
        None,
        Android,
        IOS,
    }
}
