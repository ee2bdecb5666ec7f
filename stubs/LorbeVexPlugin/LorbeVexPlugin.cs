// Stand-in for the LorbeVex analytics plugin and the drawer listener of its native binding (not
// served): only the members the app calls. It keeps the screens and events it is given, and the
// drawer state, in memory; nothing is sent.
using System.Collections.Concurrent;

namespace LorbeVexPlugin
{
    public interface IPendoService
    {
        /// <summary>
        /// The screen shown now, as the app's page analytics name it.
        /// </summary>
        void ScreenContentChanged(string screenId);

        void Track(string eventName, Dictionary<string, object> trackData);
    }

    public static class PendoServiceFactory
    {
        public static IPendoService CreatePendoService() => new PendoService();
    }

    public class PendoService : IPendoService
    {
        public ConcurrentQueue<string> Screens { get; } = new();

        public ConcurrentQueue<(string Name, Dictionary<string, object> Data)> Events { get; } = new();

        public void ScreenContentChanged(string screenId) => Screens.Enqueue(screenId);

        public void Track(string eventName, Dictionary<string, object> trackData) => Events.Enqueue((eventName, trackData));
    }
}

namespace Sdk.Alsato.IO.Sdk.Xamarin
{
    public class XamarinFlyoutPageListener
    {
        public bool IsDrawerOpen { get; private set; }

        public void OnDrawerOpen() => IsDrawerOpen = true;

        public void OnDrawerClosed() => IsDrawerOpen = false;
    }
}
