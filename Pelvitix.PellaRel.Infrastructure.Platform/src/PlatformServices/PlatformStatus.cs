using System;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// The state of the phone settings that the app depends on. Each setting that the user can
    /// put right is given, with its state, the handler that takes the user to the place where it
    /// is changed (for example the app's settings page).
    /// </summary>
    public class PlatformStatus
    {
        /// <summary>
        /// An action the user can start to change a setting; it reports its outcome to
        /// <paramref name="result"/>.
        /// </summary>
        public delegate void CallbackHandler<T>(Action<T> result);

        /// <summary>
        /// Positions in the status list that a platform status check reports.
        /// </summary>
        public enum StatusType
        {
            /// <summary>
            /// The overall outcome of the phone's checks.
            /// </summary>
            Mobileservice,
        }

        public PlatfomStatuses IsBluetoothEnabled { get; private set; }

        public PlatfomStatuses IsNetworkAvailable { get; private set; }

        public PlatfomStatuses IsPushNotificationEnabled { get; private set; }

        public PlatfomStatuses IsBackgroundFecthEnabled { get; private set; }

        public PlatfomStatuses IsInLowPowerMode { get; private set; }

        public PlatfomStatuses IsInLowDataMode { get; private set; }

        public PlatfomStatuses IsGlobalLocationEnabled { get; private set; }

        public PlatfomStatuses IsLocationPermissionEnabled { get; private set; }

        public PlatfomStatuses IsBatteryOptimizationIgnoreEnabled { get; private set; }

        public PlatfomStatuses IsPushNotificationPermissionRequested { get; private set; }

        public PlatfomStatuses IsBluetoothSharingPermissionGranted { get; private set; }

        public void UpdateIsBluetoothEnabled(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsBluetoothEnabled = status;
        }

        public void UpdateIsNetworkAvailable(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsNetworkAvailable = status;
        }

        /// <summary>
        /// Reads the network state from the phone again.
        /// </summary>
        public void UpdateIsNetworkAvailable()
        {
            IsNetworkAvailable = PlatformService.GetNetworkStatus();
        }

        public void UpdateIsPushNotificationEnabled(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsPushNotificationEnabled = status;
        }

        public void UpdateIsBackgroundFecthEnabled(PlatfomStatuses status)
        {
            IsBackgroundFecthEnabled = status;
        }

        public void UpdateIsInLowPowerMode(PlatfomStatuses status)
        {
            IsInLowPowerMode = status;
        }

        public void UpdateIsInLowDataMode(PlatfomStatuses status)
        {
            IsInLowDataMode = status;
        }

        public void UpdateIsGlobalLocationEnabled(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsGlobalLocationEnabled = status;
        }

        public void UpdateIsLocationPermissionEnabled(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsLocationPermissionEnabled = status;
        }

        public void UpdateIsBatteryOptimizationIgnoreEnabled(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsBatteryOptimizationIgnoreEnabled = status;
        }

        public void UpdateIsPushNotificationPermissionRequested(PlatfomStatuses status)
        {
            IsPushNotificationPermissionRequested = status;
        }

        public void UpdateIsBluetoothSharingPermissionGranted(PlatfomStatuses status, CallbackHandler<bool> handler)
        {
            IsBluetoothSharingPermissionGranted = status;
        }

        /// <summary>
        /// A copy with the same states, to change without touching this one.
        /// </summary>
        public PlatformStatus Copy()
        {
            return (PlatformStatus)MemberwiseClone();
        }
    }
}
