namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Events of the phone and of the app's life cycle, published through
    /// <see cref="IPlatformStateEvents.PlatformEvents"/>. One member per meaning.
    /// </summary>
    public enum PlatformEvents
    {
        /// <summary>
        /// The app came to the foreground (the platform head's lifecycle start/resume).
        /// </summary>
        AppForeGround,

        /// <summary>
        /// The app went to the background (the platform head's lifecycle stop/sleep).
        /// </summary>
        AppBackGround,

        /// <summary>
        /// The app has started (App.OnStart).
        /// </summary>
        Start,

        /// <summary>
        /// The hardware back button was pressed.
        /// </summary>
        AndroidBackButton,

        /// <summary>
        /// Push notifications arrived while the app was in the background; they are in
        /// <see cref="IPlatformStateEvents.VisiblePushNotifications"/>.
        /// </summary>
        PushNotification,

        /// <summary>
        /// The network connectivity changed.
        /// </summary>
        NetworkChange,

        /// <summary>
        /// The Bluetooth adapter was switched on or off.
        /// </summary>
        BluetoothChange,

        /// <summary>
        /// The phone's location services were switched on or off.
        /// </summary>
        GPSStatusChange,

        /// <summary>
        /// The periodic background fetch job started.
        /// </summary>
        BackgroundFetchBegan,

        /// <summary>
        /// The user signed in.
        /// </summary>
        SignInFlow,

        /// <summary>
        /// The messages are to be downloaded from the gateway now.
        /// </summary>
        OnGetMessageFromGateway,

        /// <summary>
        /// The restore after an app update has completed.
        /// </summary>
        OnRestoreInitializationCompleted,

        /// <summary>
        /// The last notification card of the start-up flow was closed.
        /// </summary>
        PlatformEvent_StartupFlowComplete,

        /// <summary>
        /// A notification card outside the start-up flow was closed; no particular event.
        /// </summary>
        PlatformEvent_Undefined,

        /// <summary>
        /// The loading state of a web page (terms of use, privacy statement) is to be re-evaluated.
        /// </summary>
        OnPageLoadingFailed,

        /// <summary>
        /// The patient was unenrolled from data sharing.
        /// </summary>
        OnPellaRelDataSharingUnenroll,

        /// <summary>
        /// The patient's consents were updated.
        /// </summary>
        OnConsentsUpdatedInConsentManagement,

        /// <summary>
        /// Events that only some pages raise or handle, each with its own meaning.
        /// </summary>
        ReturnToForeground,
        BackButtonPressedSignin,
        NetworkError,
        LogOutFlow,
        SignUpFlow,
        VersionCheck,
        VitalSignRedirection,
        Tapped,
        ConfigurationChanged,
        PageAppeared,
        LocaleChanged,
        OnScreenLocked,
        OnSymptomSaveSuccessfully,
        OnSymptomSaveFailed,
    }
}
