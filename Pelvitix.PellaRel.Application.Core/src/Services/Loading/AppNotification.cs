/*
 * Groups what loading found for the user: the platform status check result, whether push
 * notifications are off, and pop-ups to show, keyed by name.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading
{
    public class AppNotification
    {
        public PlatformStatus PlatformStatusCheckResult { get; set; }

        public bool IsPushNotificationDisabled { get; set; }

        public IDictionary<PopUpNames, object>? PopUpsToBeShown { get; set; }
    }
}
