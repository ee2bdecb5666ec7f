namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// The phone's network access, push registration and change notifications.
    /// </summary>
    public interface IPlatformService
    {
        /// <summary>
        /// Whether the phone has an internet connection.
        /// </summary>
        bool HasNetworkAccess();

        /// <summary>
        /// Registers the app with the cloud push service, without waiting for the outcome.
        /// </summary>
        void RegisterPush();

        /// <summary>
        /// Starts keeping the platform state up to date with the phone's change notifications.
        /// </summary>
        void RegisterEventHandlers();

        /// <summary>
        /// Stops what <see cref="RegisterEventHandlers"/> started.
        /// </summary>
        void UnRegisterEventHandlers();
    }
}
