/*
 * Decides whether a platform or network notice should fill the connection-status frame, as one
 * link in a chain of evaluators that hand off to Successor. EvaluateConnectionStatus first probes
 * the regional device gateway on a background task and blocks until that probe reports a result.
 * If the gateway is unreachable, it replaces the status config with a network config built from
 * the platform request settings. A config whose dashboard state is DisableTherapy, SyncTimeout or
 * NoNetwork is turned into a ConnectionStatusConfiguration by ShowPlatformStatus, which also
 * stores it on the status; any other config, or no config, goes to the next evaluator.
 */
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus
{
    public class LowerPriorityPlatformConfig : ConnectionStatusEvaluator
    {
        public override ConnectionStatusConfiguration EvaluateConnectionStatus(Status status)
        {
            PlatformStatusConfig config = status.Config;
            var isRemoteNetworkReachable = new TaskCompletionSource<bool>();

           _ = Task.Run(() =>
            {
                CheckIfNetworkReachableAsync(isRemoteNetworkReachable).ConfigureAwait(false);
            });

            // Reading Result blocks here until CheckIfNetworkReachableAsync calls SetResult in its
            // finally block.
            if (!isRemoteNetworkReachable.Task.Result)
            {
                var platformStateService = ApplicationContainer.Resolve<IPlatformStateService>();
                // The new config is written back to status.Config, so later evaluators in the
                // chain see the network config too.
                config = status.Config = new NetworkConfig(platformStateService.RequestSettings);
            }

            if (config is null) return Successor.EvaluateConnectionStatus(status);

            // Only these three dashboard states produce a frame at this link; every other state
            // falls through to the successor.
            if (config.DashboardStatus is DashboardConnectionStatus.DisableTherapy or DashboardConnectionStatus.SyncTimeout or DashboardConnectionStatus.NoNetwork)
            {
                return ShowPlatformStatus(status, config);
            }

            return Successor.EvaluateConnectionStatus(status);
        }

        /// <summary>
        /// Shows the phone setting or network state of the config, with its two actions.
        /// </summary>
        internal static ConnectionStatusConfiguration ShowPlatformStatus(Status status, PlatformStatusConfig config)
        {
            // Texts are localized, but the automation ids keep the raw keys; the help button's id
            // comes from HelpAutomationId rather than from its label.
            var model = new ConnectionStatusConfiguration
            {
                Title = config.Title.Localize(),
                Description = config.Description.Localize(),
                DashBoardStatus = config.DashboardStatus,
                FormattedNetworkLastConnected = status.FormattedNetworkLastConnected,
                IsLastDiscoveryTimestampDisplayed = status.IsLastDiscoveryTimestampDisplayed,
                HelpFileName = GetHelpFileName(config),
                Command1 = new CustomCommand<bool>
                {
                    CommandTitle = config.ActionLabelOne.Item1.Localize(),
                    Handler = config.ActionLabelOne.Item2,
                    Result = status.HandlePermissionResult
                },
                Command2 = new CustomCommand<string>
                {
                    CommandTitle = config.ActionLabelTwo.Item1.Localize(),
                    Handler = config.ActionLabelTwo.Item2,
                    Result = status.HandleHelpAction,
                },
                TextAutomationId = config.Title,
                DescriptionAutomationId = config.Description,
                ButtonOneAutomationId = config.ActionLabelOne.Item1,
                ButtonTwoAutomationId = config.HelpAutomationId,
                ImageAutomationId = config.ImageAutomationId
            };
            // The model is kept on the status as well as returned, so the UI layer can read it
            // from there.
            status.ConnectionStatusConfiguration = model;
            return model;
        }

        private static string GetHelpFileName(PlatformStatusConfig config)
        {
            // A sync timeout always points to the complete-transmission help, whatever help file
            // the config names.
            if (config.DashboardStatus == DashboardConnectionStatus.SyncTimeout)
                return PellaRelHelpFile.CompleteTransmission;
            else
                return config.HelpFileName;
        }

        private async Task CheckIfNetworkReachableAsync(TaskCompletionSource<bool> isRemoteNetworkReachable)
        {
            // The gateway URL is chosen by the region of the user's clinic location.
            var deviceGatewayUrl = v_PellaRelUser.GetDeviceGatewaysUrlByRegion(v_PellaRelUser.UserAccountState.ClinicLocation);

            // Stays false when the URL is null or empty, or when the probe throws.
            var isReachable = false;

            try
            {
                if (!string.IsNullOrEmpty(deviceGatewayUrl))
                {
                    await Task.Run(async () =>
                    {
                        // The gateway of the app's settings, on its own port.
                        var gateway = new Uri(deviceGatewayUrl);
                        // The host and port come from the parsed URL; for example, a URL with no
                        // explicit port gives the default port of its scheme.
                        isReachable = await v_CrossPlatformService.IsRemoteReachable(gateway.Host, gateway.Port, 4000);
                    });
                }
            }
            finally
            {
                // A gateway that cannot be checked counts as unreachable, so the evaluation waiting for it goes on.
                isRemoteNetworkReachable.SetResult(isReachable);
            }
        }
    }
}
