using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus
{
    /// <summary>
    /// The monitor's data reaches the clinic only while the app is open: a status that says the app
    /// is not open asks the patient to keep it open; no action goes with it.
    /// </summary>
    public class KeepAppOpenConfig : ConnectionStatusEvaluator
    {
        public override ConnectionStatusConfiguration EvaluateConnectionStatus(Status status)
        {
            if (status.IsAppOpen)
            {
                return Successor.EvaluateConnectionStatus(status);
            }

            var result = new ConnectionStatusConfiguration
            {
                DashBoardStatus = DashboardConnectionStatus.AppNotOpen,
                FormattedNetworkLastConnected = status.FormattedNetworkLastConnected,
                IsLastDiscoveryTimestampDisplayed = status.IsLastDiscoveryTimestampDisplayed,
                Command1 = new CustomCommand<bool> { CommandTitle = string.Empty },
                Command2 = new CustomCommand<string> { CommandTitle = string.Empty }
            };
            status.ConnectionStatusConfiguration = result;
            return result;
        }
    }
}
