/*
 * Declares an asynchronous check that returns a bool status, and a synchronous LandUrbanAirShip
 * call with no result.
 */
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.BroadNotificationHelperService
{
    public interface IBroadNotificationHelperService
    {
        Task<bool> CheckBroadNotificationTagsUpdateStatusAsync();

        void LandUrbanAirShip();
    }
}
