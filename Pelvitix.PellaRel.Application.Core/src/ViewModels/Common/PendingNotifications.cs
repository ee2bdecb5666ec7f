namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public class PendingNotifications
{
    /// <summary>
    /// This is the type of the notification awaiting to be sent - ex: ActivationStateChanged or PumpModePropertiesChangedEvent, etc.
    /// </summary>
    public string NotificationType
    {
        get; set;
    }

    /// <summary>
    /// Initial status of this notification - just sent or previously sent. (If previously sent, and consumed, this object will be removed.)
    /// </summary>
    public bool ToBeProcessed
    {
        get; set;
    }

    /// <summary>
    /// Used by classes for which this notification may be applicable, to see if this object has an original sent notification data relevant for consuming.
    /// </summary>
    /// <param name="notificationType"></param>
    /// <param name="toBeProcessed"></param>
    public PendingNotifications(string notificationType, bool toBeProcessed)
    {
        NotificationType = notificationType;
        ToBeProcessed = toBeProcessed;
    }
}
