/*
 * Holds the texts, icon name, commands and automation ids that describe one connection status for
 * display, and defines value equality over only part of them. Equals treats two instances as equal
 * when the joined span text of FormattedNetworkLastConnected, DashBoardStatus and both commands
 * match. Title, Description, HelpFileName, the two flags, AlertIconName and the automation ids
 * play no part in it. GetHashCode mixes the same four members.
 */
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using System.Linq;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService
{
    /// <summary>
    /// sets the connection status and its configurations
    /// </summary>
    public class ConnectionStatusConfiguration
    {
        public string Title { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public string HelpFileName { get; set; } = string.Empty;

        public bool IsLastDiscoveryTimestampDisplayed { get; set; }

        public bool IsActiveStatus { get; set; }

        public string AlertIconName { get; set; } = string.Empty;

        /// <summary>
        /// The string default goes through FormattedString's implicit conversion from string, so a
        /// new instance starts with a non-null value whose Spans Equals can read.
        /// </summary>
        public FormattedString FormattedNetworkLastConnected { get; set; } = string.Empty;

        public CustomCommand<bool> Command1 { get; set; }

        public CustomCommand<string> Command2 { get; set; }

        public DashboardConnectionStatus DashBoardStatus { get; set; }

        public string TextAutomationId { get; set; }

        public string DescriptionAutomationId { get; set; }

        public string ButtonOneAutomationId { get; set; }

        public string ButtonTwoAutomationId { get; set; }

        public string ImageAutomationId { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is not ConnectionStatusConfiguration secondConnectionStatusConfiguration)
            {
                return false;
            }

            // Only span texts are compared, joined with no separator, so spans "Last " plus "seen"
            // equal a single span "Last seen"; span formatting is ignored.
            bool textPropertyComparison = string.Join("", FormattedNetworkLastConnected.Spans.Select(i => i.Text)).Equals(string.Join("", secondConnectionStatusConfiguration.FormattedNetworkLastConnected.Spans.Select(i => i.Text)));

            return textPropertyComparison && DashBoardStatus == secondConnectionStatusConfiguration.DashBoardStatus && CompareCommand1(secondConnectionStatusConfiguration) && CompareCommand2(secondConnectionStatusConfiguration);
        }

        private bool CompareCommand1(ConnectionStatusConfiguration secondConnectionStatusConfiguration)
        {
            // Two null commands count as equal; if either is set, the result is Command1's own
            // Equals, so a null Command1 against a set one gives false.
            return Command1 != null || secondConnectionStatusConfiguration.Command1 != null
                   ? Command1?.Equals(secondConnectionStatusConfiguration.Command1) == true
                   : true;
        }

        private bool CompareCommand2(ConnectionStatusConfiguration secondConnectionStatusConfiguration)
        {
            // Same rule as CompareCommand1, applied to Command2.
            return Command2 != null || secondConnectionStatusConfiguration.Command2 != null
                   ? Command2?.Equals(secondConnectionStatusConfiguration.Command2) == true
                   : true;
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by 397 and XORs in the next hash, a null
            // member adding 0; for example status 2 with no commands gives 2×397×397×397 XOR the
            // formatted string's hash.
            return (((((int)DashBoardStatus * 397) ^ (Command1 != null ? Command1.GetHashCode() : 0)) * 397) ^ (Command2 != null ? Command2.GetHashCode() : 0)) * 397 ^ (FormattedNetworkLastConnected != null ? FormattedNetworkLastConnected.GetHashCode() : 0);
        }
    }
}
