using System;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs
{
    /// <summary>
    /// The monitor's scheduled transmission did not arrive: the first action sends one now, the
    /// second opens the help on completing a transmission.
    /// </summary>
    public class SyncTimeoutConfig : PlatformStatusConfig
    {
        public SyncTimeoutConfig(PlatformStatus.CallbackHandler<bool> sendTransmission)
            : base(DashboardConnectionStatus.SyncTimeout, string.Empty, "LongTimeNotTransmission_Popup_Description", Tuple.Create("ManualTransmission_Yes_Modal_Button", sendTransmission))
        {
        }
    }
}
