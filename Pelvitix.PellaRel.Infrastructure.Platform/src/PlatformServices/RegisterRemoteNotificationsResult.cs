namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// The outcome of registering for remote notifications.
    /// </summary>
    public class RegisterRemoteNotificationsResult
    {
    }
}
