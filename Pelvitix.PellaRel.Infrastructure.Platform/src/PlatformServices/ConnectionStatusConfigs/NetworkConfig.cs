using System;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs
{
    /// <summary>
    /// The phone cannot reach the patient gateway: the first action opens the phone's settings.
    /// </summary>
    public class NetworkConfig : PlatformStatusConfig
    {
        public NetworkConfig(PlatformStatus.CallbackHandler<bool> openSettings)
            : base(DashboardConnectionStatus.NoNetwork, "NoConnectivityTitle", "NoConnectivityDescription", Tuple.Create("EnableSettings", openSettings))
        {
        }
    }
}
