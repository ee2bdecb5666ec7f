using System;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs
{
    /// <summary>
    /// The phone's Bluetooth is off, so the monitor cannot send its data through the phone: the
    /// first action opens the phone's settings.
    /// </summary>
    public class BluetoothConfig : PlatformStatusConfig
    {
        public BluetoothConfig(PlatformStatus.CallbackHandler<bool> openSettings)
            : base(DashboardConnectionStatus.BluetoothOff, "BluetoothSharingTurnedOff_Header", string.Empty, Tuple.Create("EnableSettings", openSettings))
        {
        }
    }
}
