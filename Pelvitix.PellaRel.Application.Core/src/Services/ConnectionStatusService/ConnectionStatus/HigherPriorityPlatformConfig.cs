using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus
{
    /// <summary>
    /// The first link of the chain: a phone setting that stops the monitor's data from reaching the
    /// phone (its Bluetooth is off) comes before every other state.
    /// </summary>
    public class HigherPriorityPlatformConfig : ConnectionStatusEvaluator
    {
        public override ConnectionStatusConfiguration EvaluateConnectionStatus(Status status)
        {
            PlatformStatusConfig config = status.Config;
            if (config?.DashboardStatus != DashboardConnectionStatus.BluetoothOff)
            {
                return Successor.EvaluateConnectionStatus(status);
            }

            return LowerPriorityPlatformConfig.ShowPlatformStatus(status, config);
        }
    }
}
