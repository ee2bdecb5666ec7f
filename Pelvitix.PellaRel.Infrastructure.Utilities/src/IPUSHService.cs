/*
 * Asynchronous platform contract to register for cloud push notifications, returning a
 * RegisterRemoteNotificationsResult, and to unregister from them again.
 */
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using System.Threading.Tasks;

namespace  Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface IPushService
    {
        Task<RegisterRemoteNotificationsResult> RegisterPushNotificationsCloudAsync();

        Task UnregisterPushNotifications();
    }
}
