/*
 * Supplies the first-transmission dashboard status as one link in a chain of
 * ConnectionStatusEvaluator objects. It handles the case where the user's account has not
 * completed its first transmission and the configured device type is not MMT. There it returns an
 * inactive, verifying-data configuration with empty commands and no timestamp, and also assigns
 * that configuration to the status. Otherwise it passes the same status to Successor and returns
 * that evaluator's result.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus
{
    public class FirstTransmissionConfig : ConnectionStatusEvaluator
    {
        public override ConnectionStatusConfiguration EvaluateConnectionStatus(Status status)
        {
            // Both tests must hold. For example, an account whose first transmission is not done
            // on an MMT device fails the second test and falls through to Successor. An account
            // whose first transmission is done falls through on any device type.
            if (!v_PellaRelUser.UserAccountState.IsFirstTransmissionDone && v_FeatureConfigurationService.GetFeatureConfigurationParameters().DeviceType != DeviceType.MMT)
            {
                var infoStatus = status;
                var result = new ConnectionStatusConfiguration()
                {
                    Title = AppResources.FirstTransmissionTitleLabel,
                    Description = AppResources.FirstTransmissionTextLabel,
                    IsLastDiscoveryTimestampDisplayed = false,
                    DashBoardStatus = DashboardConnectionStatus.InactiveVerifyingData,
                    HelpFileName = string.Empty,
                    AlertIconName = string.Empty,
                    FormattedNetworkLastConnected = string.Empty,
                    Command1 = new CustomCommand<bool>() { CommandTitle = string.Empty, Handler = null, Result = null },
                    Command2 = new CustomCommand<string>() { CommandTitle = string.Empty, Handler = null, Result = null },
                    TextAutomationId = AppResources.FirstTransmissionTitleLabel,
                    DescriptionAutomationId = AppResources.FirstTransmissionTextLabel,
                    ButtonOneAutomationId = string.Empty,
                    ButtonTwoAutomationId = string.Empty,
                    ImageAutomationId = string.Empty
                };
                infoStatus.ConnectionStatusConfiguration = result;
                return result;
            }
            else
            {
                // Successor must be set whenever this branch can run, or the call throws
                // NullReferenceException.
                return Successor.EvaluateConnectionStatus(status);
            }
        }
        public FirstTransmissionConfig()
        {
        }
    }
}
