/*
 * Relays platform events: HandlePlatformEvents logs each event and then pushes it on the
 * PlatformEvents subject. The subject has no replay, so subscribers see only events raised after
 * they subscribed. Nothing in this class reads VisiblePushNotifications; it is only held here.
 */
using System.Collections.Generic;
using System.Reactive.Subjects;
using Serilog;

namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// Publishes the platform events to the app through an Rx subject.
    /// </summary>
    public class PlatformStateEvents : IPlatformStateEvents
    {
        private static ILogger v_Logger => Log.Logger.ForContext("SourceContext", nameof(PlatformStateEvents));

        public Subject<PlatformEvents> PlatformEvents { get; } = new Subject<PlatformEvents>();

        public IEnumerable<object> VisiblePushNotifications { get; set; }

        public void HandlePlatformEvents(PlatformEvents platformEvent)
        {
            v_Logger.Information("Platform event {PlatformEvent}", platformEvent);
            PlatformEvents.OnNext(platformEvent);
        }
    }
}
