/*
 * Gives this notification card its own automation identifier so UI tests can find it.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.Notifications
{
    public class NonDismissibleNotificationCardView : NotificationCardViewBase
    {
        public NonDismissibleNotificationCardView()
        {
            AutomationId = "NonDismissibleNotificationCardView";
        }
    }
}
