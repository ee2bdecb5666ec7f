using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Reads the state of the phone settings that the app depends on, asks for the permissions
    /// and opens the settings where the user can change them.
    /// </summary>
    public interface IPlatformStateService
    {
        /// <summary>
        /// The state found by the latest check.
        /// </summary>
        PlatformStatus PlatformState { get; }

        /// <summary>
        /// Whether a runtime permission (Bluetooth or location) has been requested from the user.
        /// </summary>
        bool HasAndroidPermissionBeenRequested { get; set; }

        bool IsPhoneInIdleMode();

        /// <summary>
        /// Reads every setting from the phone; the result is also kept as <see cref="PlatformState"/>.
        /// </summary>
        Task<PlatformStatus> PerformPlatformStateCheck();

        /// <summary>
        /// Checks the phone and gives the checks that failed (an empty list when none did).
        /// </summary>
        Task PlatformCheckResults(Action<List<PlatformCheckStatus>> action);

        /// <summary>
        /// Checks the phone and gives the checks that failed, or a list holding only
        /// <see cref="PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS"/> when none did.
        /// </summary>
        Task GetPlatformStatusCheckResponseAsync(Action<List<PlatformCheckStatus>> action);

        /// <summary>
        /// Checks the phone and returns the first failed check that is not excluded, or
        /// <see cref="PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS"/>.
        /// </summary>
        Task<PlatformCheckStatus> UpdatePlatformStatusAsync(List<PlatformCheckStatus> excludePlatformCheckList);

        /// <summary>
        /// Gives the checks that fail in <paramref name="platformStatus"/> (an empty list when none do).
        /// </summary>
        void GetFailedPlatformStatusCheckList(PlatformStatus platformStatus, Action<List<PlatformCheckStatus>> action);

        /// <summary>
        /// Whether the phone runs Android 13 (API 33, "T") or later.
        /// </summary>
        bool IsAndroidTorHigher();

        /// <summary>
        /// Whether the system prompt for notifications can still be shown to the user.
        /// </summary>
        bool ShouldShowRationalPermissionForAppNotification();

        /// <summary>
        /// Whether the app should explain the Bluetooth permission itself before the system prompt.
        /// </summary>
        bool ShouldShowAndroidSAndHigherBluetoothPermissionInAppModalInfo();

        /// <summary>
        /// Whether a permission prompt of the system is showing.
        /// </summary>
        bool IsAnySystemPermissionDialogVisible();

        /// <summary>
        /// Asks for the notification permission and waits for the user's answer; true when granted.
        /// </summary>
        Task<bool> WaitTillPushNotificationDenied();

        Task RequestBluetoothPermission(Action<bool> result);

        Task RequestForBluetoothPermission(Action<bool> result);

        Task RequestForLocationPermission(Action<bool> result);

        Task RequestForBatteryOptimizationPermission(Action<bool> result);

        /// <summary>
        /// Opens the app's settings page.
        /// </summary>
        void OpenAppSettings(Action<bool> result);

        /// <summary>
        /// Opens the phone's settings (network, Bluetooth, location services).
        /// </summary>
        void RequestSettings(Action<bool> result);

        void EnableUIViewAnimation(bool enable);

        /// <summary>
        /// True keeps the screen on (no automatic screen lock); false gives the lock back.
        /// </summary>
        void ToggleScreenLockSettings(bool screenlock);
    }
}
