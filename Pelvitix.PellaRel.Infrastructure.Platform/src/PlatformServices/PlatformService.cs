/*
 * Wraps the platform checks and hooks the app needs. HasNetworkAccess reads the MAUI connectivity
 * state, and RegisterPush starts push registration in the background. The two event-handler
 * methods attach and detach static handlers through the cross-platform service. Each handler only
 * forwards the change to whatever platform state the container holds at that moment. The
 * registration flag belongs to each instance, so registering twice on one instance is harmless,
 * but two instances each attach their own handlers.
 */
using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using UtilitiesDependencyService = Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService.DependencyService;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// The phone's network access (MAUI Connectivity), push registration (through the platform's
    /// IPushService) and change notifications (MAUI Connectivity and Battery). Where MAUI has no
    /// implementation on this platform, the network counts as available.
    /// </summary>
    public class PlatformService : IPlatformService
    {
        private static ILogger v_Logger => Log.Logger.ForContext("SourceContext", nameof(PlatformService));

        /// <summary>
        /// Makes the register and unregister methods idempotent: a second register, or an
        /// unregister without a register, does nothing.
        /// </summary>
        private bool v_AreEventHandlersRegistered;

        /// <summary>
        /// The network state as MAUI reports it: Enabled with an internet connection, Disabled
        /// with none, a local-only or a captive-portal connection. When MAUI cannot tell (no
        /// implementation, or Unknown) it is Enabled, so that the request itself decides.
        /// </summary>
        internal static PlatfomStatuses GetNetworkStatus()
        {
            try
            {
                NetworkAccess access = Connectivity.Current.NetworkAccess;
                return access is NetworkAccess.Internet or NetworkAccess.Unknown ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled;
            }
            catch (NotImplementedException)
            {
                return PlatfomStatuses.Enabled;
            }
        }

        public bool HasNetworkAccess()
        {
            return GetNetworkStatus() == PlatfomStatuses.Enabled;
        }

        public void RegisterPush()
        {
            // Falls back to a new utilities DependencyService when the container gives none.
            IDependencyService dependencyService = ApplicationContainer.Resolve<IDependencyService>() ?? new UtilitiesDependencyService();
            IPushService pushService = dependencyService.Get<IPushService>();

            if (pushService == null)
            {
                v_Logger.Warning("No IPushService is registered; the app is not registered for push notifications");
                return;
            }

            // Not awaited, so RegisterPush returns at once; RegisterPushAsync logs any failure
            // itself, so no exception reaches the caller.
            _ = RegisterPushAsync(pushService);
        }

        public void RegisterEventHandlers()
        {
            if (v_AreEventHandlersRegistered)
            {
                return;
            }

            // Set before attaching, because the guard above reads it.
            v_AreEventHandlersRegistered = true;
            ApplicationContainer.Resolve<ICrossPlatformService>().RegisterEventHandler<ConnectivityChangedEventArgs>(OnConnectivityChanged);
            ApplicationContainer.Resolve<ICrossPlatformService>().RegisterEventHandler<EnergySaverStatusChangedEventArgs>(OnEnergySaverStatusChanged);
        }

        public void UnRegisterEventHandlers()
        {
            if (!v_AreEventHandlersRegistered)
            {
                return;
            }

            v_AreEventHandlersRegistered = false;
            // Removes the same static method groups attached at registration; delegates made from
            // them compare equal, so the removal finds them.
            ApplicationContainer.Resolve<ICrossPlatformService>().UnRegisterEventHandler<ConnectivityChangedEventArgs>(OnConnectivityChanged);
            ApplicationContainer.Resolve<ICrossPlatformService>().UnRegisterEventHandler<EnergySaverStatusChangedEventArgs>(OnEnergySaverStatusChanged);
        }

        private static async Task RegisterPushAsync(IPushService pushService)
        {
            try
            {
                // With ConfigureAwait(false), the log call after it may run on any thread.
                await pushService.RegisterPushNotificationsCloudAsync().ConfigureAwait(false);
                v_Logger.Information("Registered for push notifications");
            }
            catch (Exception exception)
            {
                v_Logger.Error(exception, "Registering for push notifications failed");
            }
        }

        private static void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Skipped when the container has no state service or that service has no
            // PlatformState; the event arguments are not used.
            ApplicationContainer.Resolve<IPlatformStateService>()?.PlatformState?.UpdateIsNetworkAvailable();
        }

        private static void OnEnergySaverStatusChanged(object sender, EnergySaverStatusChangedEventArgs e)
        {
            // The energy saver status is turned into the low-power flag by
            // PlatformStateService.ToLowPowerMode before it is passed on.
            ApplicationContainer.Resolve<IPlatformStateService>()?.PlatformState?.UpdateIsInLowPowerMode(PlatformStateService.ToLowPowerMode(e.EnergySaverStatus));
        }
    }
}
