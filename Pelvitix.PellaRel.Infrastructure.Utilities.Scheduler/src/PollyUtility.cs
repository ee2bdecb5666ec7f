/*
 * A one-shot countdown that can be paused and resumed, built on System.Timers.Timer, with a
 * Stopwatch measuring how long each running stretch lasts. SetupTimer must run before Start, since
 * Start does nothing without a timer. Pause subtracts the measured time from the remaining
 * interval, and Resume builds a fresh timer for what is left. When the timer fires, the scheduler
 * stops itself and passes the event on to its own subscribers.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.Scheduler
{
    public interface ITimerScheduler
    {
        event EventHandler<System.Timers.ElapsedEventArgs> TimerElapsed;
        void SetupTimer(int timerInterval);
        void Start();
        void Stop();
        void Pause();
        void Resume();
        TimerState GetTimerState();
    }

    public enum TimerState
    {
        YET_TO_START,
        RUNNING,
        RESUMED,
        PAUSED,
        STOPPED
    }

    public class TimerScheduler : ITimerScheduler
    {
        private System.Timers.Timer? timer;
        /// <summary>
        /// Milliseconds still to run before firing; it starts as the setup interval and shrinks on
        /// each Pause.
        /// </summary>
        private int remainingTime;
        private readonly Stopwatch stopwatch = new Stopwatch();
        private System.EventHandler<System.Timers.ElapsedEventArgs>? timerElapsed;
        private TimerState timerState = TimerState.YET_TO_START;

        public event EventHandler<System.Timers.ElapsedEventArgs> TimerElapsed
        {
            // The compare-exchange loop retries whenever another thread changed the delegate
            // between the read and the write, so concurrent subscriptions are not lost.
            add
            {
                EventHandler<System.Timers.ElapsedEventArgs>? prev;
                EventHandler<System.Timers.ElapsedEventArgs>? curr;
                do
                {
                    prev = timerElapsed;
                    curr = prev is null 
                        ? value
                        : (EventHandler<System.Timers.ElapsedEventArgs>?)Delegate.Combine(prev, value);
                } while (!ReferenceEquals(Interlocked.CompareExchange(ref timerElapsed, curr, prev), prev));
            }
            remove
            {
                EventHandler<System.Timers.ElapsedEventArgs>? prev;
                EventHandler<System.Timers.ElapsedEventArgs>? curr;
                do
                {
                    prev = timerElapsed;
                    curr = prev is null 
                        ? null 
                        : (EventHandler<System.Timers.ElapsedEventArgs>?)Delegate.Remove(prev, value);
                } while (!ReferenceEquals(Interlocked.CompareExchange(ref timerElapsed, curr, prev), prev));
            }
        }

        /// <summary>
        /// The Timer constructor rejects an interval of zero or less, which is why Resume only
        /// calls this with a positive remainder.
        /// </summary>
        public void SetupTimer(int timerInterval)
        {
            remainingTime = timerInterval;
            timer = new System.Timers.Timer(timerInterval);
            timer.Elapsed += OnTimerElapsed;
        }

        public void SetupTimer(int timerInterval, int reserved)
        {
            remainingTime = timerInterval;
            timer = new System.Timers.Timer(timerInterval);
            timer.Elapsed += OnTimerElapsed;
        }

        public void Start()
        {
            if (timer != null)
            {
                timer.Start();
                timerState = TimerState.RUNNING;
                stopwatch.Start();
            }
        }

        public void Stop()
        {
            if (timer != null)
            {
                timer.Stop();
                timerState = TimerState.STOPPED;
            }
        }

        public void Pause()
        {
            // Stop sets STOPPED, which is then overwritten with PAUSED. For example, with a 5000
            // ms interval paused after 1200 ms, remainingTime becomes 3800.
            Stop();
            timerState = TimerState.PAUSED;
            stopwatch.Stop();
            remainingTime -= (int)stopwatch.ElapsedMilliseconds;
            // Resetting means the next Start measures only the new running stretch, not the time
            // already subtracted.
            stopwatch.Reset();
        }

        public void Resume()
        {
            // With nothing left, Resume does nothing and the state stays PAUSED.
            if (remainingTime > 0)
            {
                timerState = TimerState.RESUMED;
                SetupTimer(remainingTime);
                Start();
            }
        }

        public TimerState GetTimerState()
        {
            return timerState;
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping here makes the auto-resetting timer fire only once.
            Stop();
            stopwatch.Reset();
            timerElapsed?.Invoke(this, e);
        }
    }
}
