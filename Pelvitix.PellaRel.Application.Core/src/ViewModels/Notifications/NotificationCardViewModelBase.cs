namespace Pelvitix.PellaRel.Application.Core.ViewModels.Notifications
{
    /// <summary>
    /// Base of the notification cards, the page sheets that show an app notification at launch.
    /// </summary>
    public abstract class NotificationCardViewModelBase : InAppNotificationViewModelBase
    {
        /// <summary>
        /// Whether the patient may close the card.
        /// </summary>
        public abstract bool IsDismissible { get; }
    }
}
