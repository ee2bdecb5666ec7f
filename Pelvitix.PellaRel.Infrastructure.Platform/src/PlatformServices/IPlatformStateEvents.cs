using System.Collections.Generic;
using System.Reactive.Subjects;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Publishes the platform events to the app.
    /// </summary>
    public interface IPlatformStateEvents
    {
        /// <summary>
        /// The stream of platform events; the platform head may also push into it directly.
        /// </summary>
        Subject<PlatformEvents> PlatformEvents { get; }

        /// <summary>
        /// The push payloads that arrived while the app was in the background, handed over by
        /// the platform head before it raises <see cref="PlatformServices.PlatformEvents.PushNotification"/>.
        /// </summary>
        IEnumerable<object> VisiblePushNotifications { get; set; }

        /// <summary>
        /// Publishes <paramref name="platformEvent"/> to the subscribers of <see cref="PlatformEvents"/>.
        /// </summary>
        void HandlePlatformEvents(PlatformEvents platformEvent);
    }
}
