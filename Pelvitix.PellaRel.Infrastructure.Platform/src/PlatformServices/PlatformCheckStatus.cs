namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Outcome of a platform status check, and the checks a caller can exclude from it. One
    /// member per meaning.
    /// </summary>
    public enum PlatformCheckStatus
    {
        /// <summary>
        /// Every check passed.
        /// </summary>
        PLATFORM_CHECK_STATUS_SUCCESS,

        /// <summary>
        /// A non-blocking finding was already reported to the user; the flow may go on.
        /// </summary>
        PLATFORM_CHECK_STATUS_USER_FEEDBACK_PRESENT,

        /// <summary>
        /// The Bluetooth permission has never been requested.
        /// </summary>
        BLUETOOTH_PERMISSIONS_NOT_REQUESTED,

        /// <summary>
        /// The Bluetooth permission was requested and is not granted (Android).
        /// </summary>
        BLUETOOTH_PERMISSIONS_NOT_SET,

        /// <summary>
        /// The user denied the Bluetooth (sharing) permission.
        /// </summary>
        PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED,

        /// <summary>
        /// The Bluetooth adapter is off.
        /// </summary>
        PLATFORM_CHECK_STATUS_BLUETOOTH_DISABLED,

        /// <summary>
        /// The location permission is not granted.
        /// </summary>
        PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED,

        /// <summary>
        /// The phone's location services are off.
        /// </summary>
        PLATFORM_CHECK_STATUS_LOCATION_DISABLED,

        /// <summary>
        /// Push notifications are not permitted.
        /// </summary>
        PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED,

        /// <summary>
        /// The app is not exempt from battery optimisation (Android).
        /// </summary>
        BATTERY_OPTIMIZATION_ENABLED,

        /// <summary>
        /// The phone has no internet connection.
        /// </summary>
        PLATFORM_CHECK_STATUS_NO_INTERNET_CONNECTION,

        /// <summary>
        /// A transmission from the monitor failed.
        /// </summary>
        PLATFORM_CHECK_STATUS_TRANSMISSION_FAILURE,

        /// <summary>
        /// The monitor's memory is full.
        /// </summary>
        PLATFORM_CHECK_STATUS_DASH_MEMORY_FULL,

        /// <summary>
        /// A session with the monitor is in progress.
        /// </summary>
        PLATFORM_CHECK_STATUS_SESSION_IN_PROGRESS,

        /// <summary>
        /// The location and Bluetooth checks, as a whole (used to exclude them).
        /// </summary>
        CheckLocationAndBluetooth,

        /// <summary>
        /// The phone is not compatible with the app.
        /// </summary>
        DeviceNotCompatible,

        /// <summary>
        /// The security check of the data-sharing workflow.
        /// </summary>
        Security,
    }
}
