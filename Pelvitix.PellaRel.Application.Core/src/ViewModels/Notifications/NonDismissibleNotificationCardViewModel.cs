using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Notifications
{
    /// <summary>
    /// A notification card that stays: the patient cannot close it, and the back button does
    /// nothing.
    /// </summary>
    public class NonDismissibleNotificationCardViewModel : NotificationCardViewModelBase
    {
        public NonDismissibleNotificationCardViewModel()
        {
            RegisterBackButton(null);
        }

        /// <inheritdoc/>
        public override bool IsDismissible => false;

        /// <inheritdoc/>
        public override Task InitializeAsync(object navigationData)
        {
            if (navigationData is List<Message> messages && messages.Count > 0)
            {
                DisplayNotificationMessage(messages[0]);
            }

            return base.InitializeAsync(navigationData);
        }
    }
}
