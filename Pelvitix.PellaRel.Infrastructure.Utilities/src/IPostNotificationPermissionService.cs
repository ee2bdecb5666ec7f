/*
 * Asynchronous platform contract that checks notification permission, requests it, and returns a
 * bool.
 */
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface IPostNotificationPermissionService
    {
        Task<bool> CheckAndRequestPermissions();
    }
}
