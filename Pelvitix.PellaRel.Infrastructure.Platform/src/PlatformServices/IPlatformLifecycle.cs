namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Starts the platform head's own services (on Android: the foreground service and the
    /// Bluetooth scanner and manager). The platform head registers its implementation in MAUI's
    /// DependencyService.
    /// </summary>
    public interface IPlatformLifecycle
    {
        void InitializePlatformServices();
    }
}
