using Pelvitix.PellaRel.Application.Core.Localization;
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

            var model = new ConnectionStatusConfiguration
            {
                Title = config.Title.Localize(),
                Description = config.Description.Localize(),
                DashBoardStatus = config.DashboardStatus,
                FormattedNetworkLastConnected = status.FormattedNetworkLastConnected,
                IsLastDiscoveryTimestampDisplayed = status.IsLastDiscoveryTimestampDisplayed,
                HelpFileName = config.HelpFileName,
                Command1 = new CustomCommand<bool> { CommandTitle = config.ActionLabelOne.Item1.Localize(), Handler = config.ActionLabelOne.Item2, Result = status.HandlePermissionResult },
                Command2 = new CustomCommand<string> { CommandTitle = config.ActionLabelTwo.Item1.Localize(), Handler = config.ActionLabelTwo.Item2, Result = status.HandleHelpAction },
                TextAutomationId = config.Title,
                DescriptionAutomationId = config.Description,
                ButtonOneAutomationId = config.ActionLabelOne.Item1,
                ButtonTwoAutomationId = config.HelpAutomationId,
                ImageAutomationId = config.ImageAutomationId
            };
            status.ConnectionStatusConfiguration = model;
            return model;
        }
    }
}
