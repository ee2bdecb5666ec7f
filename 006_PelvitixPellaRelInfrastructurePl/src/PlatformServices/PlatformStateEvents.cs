using System.Reactive.Subjects;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Events of the phone and of the app's life cycle.
    /// </summary>
    public enum PlatformEvents
    {
        AppForeGround,
        AppBackGround,
    }

    /// <summary>
    /// Publishes the platform events to the app.
    /// </summary>
    public interface IPlatformStateEvents
    {
        Subject<PlatformEvents> PlatformEvents { get; }
    }

    public enum PlatfomStatuses
    {
        Initial,
        Enabled,
        Disabled,
    }

    /// <summary>
    /// The state of the phone settings that the app depends on.
    /// </summary>
    public class PlatformStatus
    {
        public PlatfomStatuses IsInLowPowerMode { get; set; }

        public PlatfomStatuses IsGlobalLocationEnabled { get; set; }

        public PlatfomStatuses IsLocationPermissionEnabled { get; set; }

        public PlatfomStatuses IsBatteryOptimizationIgnoreEnabled { get; set; }
    }

    /// <summary>
    /// Reads the state of the phone settings.
    /// </summary>
    public interface IPlatformStateService
    {
        PlatformStatus PlatformState { get; }

        bool IsPhoneInIdleMode();
    }

    /// <summary>
    /// The outcome of registering for remote notifications.
    /// </summary>
    public class RegisterRemoteNotificationsResult
    {
    }
}
