/*
 * Declares the asynchronous contract for fetching allowed mobile devices wrapped in an ApiResult.
 */
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia
{
    public interface ITormeVia
    {
        Task<ApiResult.ApiResult<Response.AllowedListDeviceHelper>> GetAllowedListedDevices();
    }
}
