/*
 * Gives this notification card its own automation identifier so UI tests can find it.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.Notifications
{
    public class DismissibleNotificationCardView : NotificationCardViewBase
    {
        public DismissibleNotificationCardView()
        {
            AutomationId = "DismissibleNotificationCardView";
        }
    }
}
