/*
 * Builds the dashboard status for a connected transmitter that has data permissions.
 * EvaluateConnectionStatus does not test the incoming status or defer to a successor. It fills a
 * ConnectionStatusConfiguration with localized title, description and automation ids, assigns it
 * to the status's ConnectionStatusConfiguration, and returns it. The second command carries
 * ReadMoreHandler, which opens the tell-me-more page.
 */
using System;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.TellMeMorePage;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus
{
    public class ConnectedConfig : ConnectionStatusEvaluator
    {
        public override ConnectionStatusConfiguration EvaluateConnectionStatus(Status status)
        {
            // The same info message is used both as the visible Description and as
            // DescriptionAutomationId.
            var information = AppResources.ConnectedTransmitterContentDataInfoMessage;
            var infoStatus = status;
            var result = new ConnectionStatusConfiguration
            {
                Title = AppResources.ConnectedTransmitterContent,
                Description = information,
                IsLastDiscoveryTimestampDisplayed = true,
                IsActiveStatus = true,
                DashBoardStatus = Pelvitix.PellaRel.Infrastructure.Common.Enums.DashboardConnectionStatus.ConnectedToInternetWithDataPermissions,
                AlertIconName = AppResources.FluentBellRegular,
                FormattedNetworkLastConnected = status.FormattedNetworkLastConnected
            };
            // Command1 gets an empty title and no handler or result, so the first button has
            // nothing to run.
            result.Command1 = new CustomCommand<bool>() { CommandTitle = string.Empty, Handler = null, Result = null };
            result.Command2 = new CustomCommand<string>() { CommandTitle = AppResources.ConnectedTransmitterContentDataInfoMessageHelpLinkText, Result = null, Handler = ReadMoreHandler };
            result.TextAutomationId = AppResources.ConnectedTransmitterContentDataInfoMessageA11Text;
            result.DescriptionAutomationId = information;
            result.ButtonOneAutomationId = string.Empty;
            result.ButtonTwoAutomationId = AppResources.FocusModeInformationLinkText;
            result.ImageAutomationId = AppResources.ConnectedTransmitterContentDataInfoMessageImageA11Text;
            infoStatus.ConnectionStatusConfiguration = result;
            return result;
        }
        /// <summary>
        /// Handler for Command2. It resolves INavigationService through ViewModelLocator and
        /// navigates to TellMeMorePageViewModel.
        /// </summary>
        private void ReadMoreHandler(Action<string> action)
        {
            ViewModelLocator.Resolve<INavigationService>().NavigateToAsync<TellMeMorePageViewModel>(null, false, true);
        }
    }
}
