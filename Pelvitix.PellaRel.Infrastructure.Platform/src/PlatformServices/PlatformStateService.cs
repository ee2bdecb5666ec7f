// The phone settings are read through MAUI Essentials where MAUI offers them: the network
// (Connectivity), the Bluetooth, location and notification permissions (Permissions), low power
// mode (Battery), the Android version (DeviceInfo), the app's settings page (AppInfo) and keeping
// the screen on (DeviceDisplay).
// What only the phone itself can tell and MAUI does not expose is a stand-in that lets the app's
// code run: the Bluetooth adapter (the monitor's Bluetooth side is a stand-in device) and the
// location services count as on, the app as exempt from battery optimisation, the phone as not
// idle, low data mode as off and background refresh as on; asking for the battery optimisation
// exemption grants it, and UI animation is left as it is. A platform head that can tell them (the
// phone's host) derives from this class and reads them itself; the phone's settings pages open
// through the platform head's ILaunchHelper where it has one.
// Where MAUI has no implementation on the running platform (its internal
// NotImplementedInReferenceAssemblyException, caught as the public NotImplementedException it
// derives from), a permission counts as granted (as on a platform without runtime permissions),
// low power mode as off, and a settings page cannot be opened; the check still completes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Reads the state of the phone settings that the app depends on, asks for the permissions
    /// and opens the settings where the user can change them.
    /// </summary>
    public class PlatformStateService : IPlatformStateService
    {
        /// <summary>
        /// Android 12 (API 31, "S"): from here on Bluetooth scanning needs the Bluetooth
        /// permission instead of the location permission.
        /// </summary>
        private const int AndroidSMajorVersion = 12;

        /// <summary>
        /// Android 13 (API 33, "T"): from here on notifications need a runtime permission.
        /// </summary>
        private const int AndroidTMajorVersion = 13;

        private static readonly PlatformCheckStatus[] v_LocationAndBluetoothChecks =
        {
            PlatformCheckStatus.BLUETOOTH_PERMISSIONS_NOT_REQUESTED,
            PlatformCheckStatus.BLUETOOTH_PERMISSIONS_NOT_SET,
            PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED,
            PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_DISABLED,
            PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED,
            PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_DISABLED,
        };

        private int v_PermissionRequestsShowing;
        private bool v_IsPushNotificationPermissionRequested;

        private static ILogger v_Logger => Log.Logger.ForContext("SourceContext", nameof(PlatformStateService));

        public PlatformStatus PlatformState { get; private set; } = new PlatformStatus();

        public bool HasAndroidPermissionBeenRequested { get; set; }

        /// <summary>
        /// Stand-in: the phone's idle (doze) mode is not exposed by MAUI.
        /// </summary>
        public bool IsPhoneInIdleMode()
        {
            return false;
        }

        public virtual async Task<PlatformStatus> PerformPlatformStateCheck()
        {
            var status = new PlatformStatus();

            // Android scans for Bluetooth devices under the location permission (the app's location
            // settings popup is for Android Q and higher), from 12 on under the Bluetooth permission too.
            bool isBluetoothPermissionUsed = !IsAndroid() || IsAndroidVersionAtLeast(AndroidSMajorVersion);
            status.UpdateIsBluetoothSharingPermissionGranted(
                isBluetoothPermissionUsed ? ToFlag(await CheckPermissionAsync<Permissions.Bluetooth>()) : PlatfomStatuses.Enabled, OpenAppSettings);
            status.UpdateIsLocationPermissionEnabled(
                IsAndroid() ? ToFlag(await CheckPermissionAsync<Permissions.LocationWhenInUse>()) : PlatfomStatuses.Enabled, OpenAppSettings);
            status.UpdateIsPushNotificationEnabled(
                IsGranted(await CheckPermissionAsync<Permissions.PostNotifications>()) ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled, OpenAppSettings);
            status.UpdateIsPushNotificationPermissionRequested(v_IsPushNotificationPermissionRequested ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled);
            status.UpdateIsNetworkAvailable(PlatformService.GetNetworkStatus(), RequestSettings);
            status.UpdateIsInLowPowerMode(ReadLowPowerMode());

            // Stand-ins: see the top of this file.
            status.UpdateIsBluetoothEnabled(PlatfomStatuses.Enabled, RequestSettings);
            status.UpdateIsGlobalLocationEnabled(PlatfomStatuses.Enabled, RequestSettings);
            status.UpdateIsBatteryOptimizationIgnoreEnabled(PlatfomStatuses.Enabled, OpenAppSettings);
            status.UpdateIsInLowDataMode(PlatfomStatuses.Disabled);
            status.UpdateIsBackgroundFecthEnabled(PlatfomStatuses.Enabled);

            PlatformState = status;
            return status;
        }

        public async Task PlatformCheckResults(Action<List<PlatformCheckStatus>> action)
        {
            List<PlatformCheckStatus> failedChecks = GetFailedChecks(await PerformPlatformStateCheck());
            action?.Invoke(failedChecks);
        }

        public async Task GetPlatformStatusCheckResponseAsync(Action<List<PlatformCheckStatus>> action)
        {
            List<PlatformCheckStatus> failedChecks = GetFailedChecks(await PerformPlatformStateCheck());

            if (failedChecks.Count == 0)
            {
                failedChecks.Add(PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS);
            }

            action?.Invoke(failedChecks);
        }

        public async Task<PlatformCheckStatus> UpdatePlatformStatusAsync(List<PlatformCheckStatus> excludePlatformCheckList)
        {
            List<PlatformCheckStatus> failedChecks = GetFailedChecks(await PerformPlatformStateCheck());
            PlatformCheckStatus result = failedChecks.FirstOrDefault(check => !IsExcluded(check, excludePlatformCheckList), PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS);

            v_Logger.Information("Platform status check: {Result}", result);
            return result;
        }

        public void GetFailedPlatformStatusCheckList(PlatformStatus platformStatus, Action<List<PlatformCheckStatus>> action)
        {
            action?.Invoke(GetFailedChecks(platformStatus ?? PlatformState));
        }

        public bool IsAndroidTorHigher()
        {
            return IsAndroidVersionAtLeast(AndroidTMajorVersion);
        }

        public bool ShouldShowRationalPermissionForAppNotification()
        {
            // Before the first request the system prompt can be shown; after it, only while the
            // platform still offers a rationale (not after "don't ask again").
            return !v_IsPushNotificationPermissionRequested || ShouldShowRationale<Permissions.PostNotifications>();
        }

        public bool ShouldShowAndroidSAndHigherBluetoothPermissionInAppModalInfo()
        {
            return ShouldShowRationale<Permissions.Bluetooth>();
        }

        public bool IsAnySystemPermissionDialogVisible()
        {
            return Volatile.Read(ref v_PermissionRequestsShowing) > 0;
        }

        public async Task<bool> WaitTillPushNotificationDenied()
        {
            v_IsPushNotificationPermissionRequested = true;
            bool isGranted = IsGranted(await RequestPermissionAsync<Permissions.PostNotifications>());

            PlatformState.UpdateIsPushNotificationEnabled(isGranted ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled, OpenAppSettings);
            PlatformState.UpdateIsPushNotificationPermissionRequested(PlatfomStatuses.Enabled);
            return isGranted;
        }

        public async Task RequestBluetoothPermission(Action<bool> result)
        {
            HasAndroidPermissionBeenRequested = true;
            bool isGranted = IsGranted(await RequestPermissionAsync<Permissions.Bluetooth>());

            PlatformState.UpdateIsBluetoothSharingPermissionGranted(isGranted ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled, OpenAppSettings);
            result?.Invoke(isGranted);
        }

        public Task RequestForBluetoothPermission(Action<bool> result)
        {
            return RequestBluetoothPermission(result);
        }

        public async Task RequestForLocationPermission(Action<bool> result)
        {
            HasAndroidPermissionBeenRequested = true;
            bool isGranted = IsGranted(await RequestPermissionAsync<Permissions.LocationWhenInUse>());

            PlatformState.UpdateIsLocationPermissionEnabled(isGranted ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled, OpenAppSettings);
            result?.Invoke(isGranted);
        }

        /// <summary>
        /// Stand-in: the exemption from battery optimisation is granted at once.
        /// </summary>
        public virtual Task RequestForBatteryOptimizationPermission(Action<bool> result)
        {
            v_Logger.Information("Battery optimisation is not exposed by MAUI; the exemption counts as granted");
            PlatformState.UpdateIsBatteryOptimizationIgnoreEnabled(PlatfomStatuses.Enabled, OpenAppSettings);
            result?.Invoke(true);
            return Task.CompletedTask;
        }

        public void OpenAppSettings(Action<bool> result)
        {
            try
            {
                AppInfo.Current.ShowSettingsUI();
                result?.Invoke(true);
            }
            catch (NotImplementedException)
            {
                v_Logger.Information("The app's settings page cannot be opened on this platform");
                result?.Invoke(false);
            }
        }

        /// <summary>
        /// The phone's settings open through the platform head's ILaunchHelper. Without one, the
        /// app's own settings page is opened instead: MAUI can open only that one; the phone's
        /// network, Bluetooth and location settings have no Essentials API.
        /// </summary>
        public void RequestSettings(Action<bool> result)
        {
            ILaunchHelper launchHelper = Microsoft.Maui.Controls.DependencyService.Get<ILaunchHelper>();
            if (launchHelper == null)
            {
                OpenAppSettings(result);
                return;
            }

            launchHelper.LaunchSettings();
            result?.Invoke(true);
        }

        /// <summary>
        /// Stand-in: switching the UI animations of the platform is not exposed by MAUI.
        /// </summary>
        public void EnableUIViewAnimation(bool enable)
        {
            v_Logger.Debug("UI animations are left as they are (requested: {Enable})", enable);
        }

        public void ToggleScreenLockSettings(bool screenlock)
        {
            try
            {
                DeviceDisplay.Current.KeepScreenOn = screenlock;
            }
            catch (NotImplementedException)
            {
                v_Logger.Information("Keeping the screen on is not available on this platform");
            }
        }

        internal static PlatfomStatuses ToLowPowerMode(EnergySaverStatus energySaverStatus)
        {
            return energySaverStatus == EnergySaverStatus.On ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled;
        }

        /// <summary>
        /// The checks that fail in <paramref name="status"/>, in the order the app handles them.
        /// Only a Disabled setting fails; Initial is not determined yet.
        /// </summary>
        private List<PlatformCheckStatus> GetFailedChecks(PlatformStatus status)
        {
            var failedChecks = new List<PlatformCheckStatus>();

            if (status.IsBluetoothSharingPermissionGranted == PlatfomStatuses.Disabled)
            {
                failedChecks.Add(!HasAndroidPermissionBeenRequested
                    ? PlatformCheckStatus.BLUETOOTH_PERMISSIONS_NOT_REQUESTED
                    : IsAndroid() ? PlatformCheckStatus.BLUETOOTH_PERMISSIONS_NOT_SET : PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED);
            }

            AddIfDisabled(failedChecks, status.IsBluetoothEnabled, PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_DISABLED);
            AddIfDisabled(failedChecks, status.IsLocationPermissionEnabled, PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED);
            AddIfDisabled(failedChecks, status.IsGlobalLocationEnabled, PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_DISABLED);
            AddIfDisabled(failedChecks, status.IsPushNotificationEnabled, PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED);
            AddIfDisabled(failedChecks, status.IsBatteryOptimizationIgnoreEnabled, PlatformCheckStatus.BATTERY_OPTIMIZATION_ENABLED);
            AddIfDisabled(failedChecks, status.IsNetworkAvailable, PlatformCheckStatus.PLATFORM_CHECK_STATUS_NO_INTERNET_CONNECTION);

            return failedChecks;
        }

        private static void AddIfDisabled(List<PlatformCheckStatus> failedChecks, PlatfomStatuses setting, PlatformCheckStatus failedCheck)
        {
            if (setting == PlatfomStatuses.Disabled)
            {
                failedChecks.Add(failedCheck);
            }
        }

        /// <summary>
        /// A check is excluded when it is listed, or when the location and Bluetooth checks as a
        /// whole are listed and it is one of them.
        /// </summary>
        private static bool IsExcluded(PlatformCheckStatus check, List<PlatformCheckStatus> excludePlatformCheckList)
        {
            return excludePlatformCheckList != null
                && (excludePlatformCheckList.Contains(check)
                    || (excludePlatformCheckList.Contains(PlatformCheckStatus.CheckLocationAndBluetooth) && v_LocationAndBluetoothChecks.Contains(check)));
        }

        private static bool IsAndroid()
        {
            return DeviceInfo.Current.Platform == DevicePlatform.Android;
        }

        private static bool IsAndroidVersionAtLeast(int majorVersion)
        {
            try
            {
                return IsAndroid() && DeviceInfo.Current.Version.Major >= majorVersion;
            }
            catch (NotImplementedException)
            {
                return false;
            }
        }

        private static PlatfomStatuses ReadLowPowerMode()
        {
            try
            {
                return ToLowPowerMode(Battery.Default.EnergySaverStatus);
            }
            catch (NotImplementedException)
            {
                return PlatfomStatuses.Disabled;
            }
        }

        private static bool IsGranted(PermissionStatus status)
        {
            return status is PermissionStatus.Granted or PermissionStatus.Limited;
        }

        private static PlatfomStatuses ToFlag(PermissionStatus status)
        {
            return IsGranted(status) ? PlatfomStatuses.Enabled
                : status == PermissionStatus.Unknown ? PlatfomStatuses.Initial
                : PlatfomStatuses.Disabled;
        }

        protected virtual async Task<PermissionStatus> CheckPermissionAsync<TPermission>()
            where TPermission : Permissions.BasePermission, new()
        {
            try
            {
                return await Permissions.CheckStatusAsync<TPermission>();
            }
            catch (NotImplementedException)
            {
                return PermissionStatus.Granted;
            }
            catch (PermissionException exception)
            {
                v_Logger.Warning(exception, "The {Permission} permission cannot be checked", typeof(TPermission).Name);
                return PermissionStatus.Denied;
            }
        }

        protected virtual async Task<PermissionStatus> RequestPermissionAsync<TPermission>()
            where TPermission : Permissions.BasePermission, new()
        {
            Interlocked.Increment(ref v_PermissionRequestsShowing);

            try
            {
                return await MainThread.InvokeOnMainThreadAsync(() => Permissions.RequestAsync<TPermission>());
            }
            catch (NotImplementedException)
            {
                return PermissionStatus.Granted;
            }
            catch (PermissionException exception)
            {
                v_Logger.Warning(exception, "The {Permission} permission cannot be requested", typeof(TPermission).Name);
                return PermissionStatus.Denied;
            }
            finally
            {
                Interlocked.Decrement(ref v_PermissionRequestsShowing);
            }
        }

        /// <summary>
        /// Whether the platform offers a rationale for the permission; true when it cannot tell,
        /// so that the app explains and asks rather than sending the user to the settings.
        /// </summary>
        protected virtual bool ShouldShowRationale<TPermission>()
            where TPermission : Permissions.BasePermission, new()
        {
            try
            {
                return Permissions.ShouldShowRationale<TPermission>();
            }
            catch (NotImplementedException)
            {
                return true;
            }
        }
    }
}
