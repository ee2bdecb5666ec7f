using Pelvitix.PellaRel.Infrastructure.Network;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.Core.Common
{
    /// <summary>
    /// Base of the clinic providers: holds the network service their calls go through.
    /// </summary>
    public abstract class ProviderBase
    {
        protected readonly INetworkService _networkService;

        protected ProviderBase(INetworkService networkService)
        {
            _networkService = networkService;
        }
    }
}
