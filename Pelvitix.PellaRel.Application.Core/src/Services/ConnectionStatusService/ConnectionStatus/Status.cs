using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus
{
    /// <summary>
    /// The Status is a wrapper class that contains the configuration for a platform notification frame
    /// along with connectivity related properties set by other components of the application.
    /// </summary>
    public class Status
    {
        private PlatformStatusConfig _config;
        private Action<bool> _handlePermissionResult;
        private Action<string> _handleHelpAction;
        private bool _isAppOpen;
        private bool _isLastDiscoveryTimestampDisplayed;
        private FormattedString _formattedNetworkLastConnected;
        private DashboardConnectionStatus _dashboardConnectionStatus;
        private ConnectionStatusConfiguration _connectionStatusConfiguration;
        /// <summary>
        /// This configuration should not be modified by platform or device backend components.
        /// MAUI layers can use this to request UI changes.
        /// </summary>
        public PlatformStatusConfig Config { get => _config; set => _config = value; }

        /// <summary>
        /// Callback used to handle permission result, e.g. when the user clicks
        /// a button to grant background bluetooth permissions 
        /// at the os/hardware level. The IPlatformStateService
        /// should be used by the frontend to raise the os level request. PellaRel
        /// Frontend must provide an implementation for this callback.
        /// </summary>
        public Action<bool> HandlePermissionResult { get => _handlePermissionResult; set => _handlePermissionResult = value; }

        /// <summary>
        /// Callback used to handle help action event. PellaRel
        /// Frontend must provide an implementation for this callback.
        /// </summary>
        public Action<string> HandleHelpAction { get => _handleHelpAction; set => _handleHelpAction = value; }

        /// <summary>
        /// This property can be set by events from the bluetooth device's lifecycle states
        /// or from other system lifecycle events.
        /// </summary>
        public bool IsAppOpen { get => _isAppOpen; set => _isAppOpen = value; }

        /// <summary>
        /// This property can be set to indicate whether or not to display the last discovery timestamp.
        /// </summary>
        public bool IsLastDiscoveryTimestampDisplayed { get => _isLastDiscoveryTimestampDisplayed; set => _isLastDiscoveryTimestampDisplayed = value; }

        /// <summary>
        /// This property can be set to update the last discovery timestamp message.
        /// </summary>
        public FormattedString FormattedNetworkLastConnected { get => _formattedNetworkLastConnected; set => _formattedNetworkLastConnected = value; }

        /// <summary>
        /// This property holds the connection status.
        /// </summary>
        public DashboardConnectionStatus DashboardConnectionStatus { get => _dashboardConnectionStatus; set => _dashboardConnectionStatus = value; }

        /// <summary>
        /// Configuration to be rendered by the UI layer for the current state of the connection status UI frame.
        /// </summary>
        public ConnectionStatusConfiguration ConnectionStatusConfiguration { get => _connectionStatusConfiguration; set => _connectionStatusConfiguration = value; }

        public Status()
        {
            _formattedNetworkLastConnected = (FormattedString)string.Empty;
        }
    }
}
