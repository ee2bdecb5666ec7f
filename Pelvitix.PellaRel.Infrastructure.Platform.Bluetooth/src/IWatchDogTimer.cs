using System.Reactive.Subjects;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid
{
    public interface IWatchDogTimer
    {
        /// <summary>
        /// Bridge to the logic that calls the code taking care of the WatchDog timer operation
        /// Getter to return the WatchDogTimer Subject to events in the Controller
        /// </summary>
        Subject<WatchDogEvent> WatchDogEvents
        {
            get;
            set;
        }

        void StartWatchDogTimer();

        void StopWatchDogTimer();
    }
}
