// Stand-in for the phone's UI thread: one thread runs what is dispatched to it, in order, as the
// platform's main looper does; awaits on it come back to it.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace Pelvitix.Stubs.Host;

public sealed class MainLoop : IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> _queue = new();
    private readonly Thread _thread;
    private long _lastActivity = Environment.TickCount64;

    public MainLoop()
    {
        _thread = new Thread(Run) { IsBackground = true, Name = "main" };
        _thread.Start();
    }

    /// <summary>
    /// What went wrong in an action of the loop; the host prints it.
    /// </summary>
    public event Action<Exception> Failed;

    public bool IsDispatchRequired => Thread.CurrentThread != _thread;

    public bool Dispatch(Action action)
    {
        _queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new LoopTimer(this);

    public IDispatcher GetForCurrentThread() => IsDispatchRequired ? null : this;

    /// <summary>
    /// Runs the function on the loop and waits for it.
    /// </summary>
    public T Run<T>(Func<T> function)
    {
        var done = new TaskCompletionSource<T>();
        Dispatch(() =>
        {
            try
            {
                done.SetResult(function());
            }
            catch (Exception exception)
            {
                done.SetException(exception);
            }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Waits until the loop has had nothing to do for a while, or the time is up.
    /// </summary>
    public void WaitUntilIdle(TimeSpan quiet, TimeSpan atMost)
    {
        var end = Environment.TickCount64 + (long)atMost.TotalMilliseconds;
        while (Environment.TickCount64 < end)
        {
            if (_queue.Count == 0 && Environment.TickCount64 - Interlocked.Read(ref _lastActivity) > quiet.TotalMilliseconds)
            {
                return;
            }

            Thread.Sleep(50);
        }
    }

    private void Run()
    {
        SynchronizationContext.SetSynchronizationContext(new LoopContext(this));
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Failed?.Invoke(exception);
            }

            Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);
        }
    }

    private sealed class LoopContext(MainLoop loop) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object state) => loop.Dispatch(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state) => loop.Run(() =>
        {
            callback(state);
            return true;
        });

        public override SynchronizationContext CreateCopy() => this;
    }

    private sealed class LoopTimer(MainLoop loop) : IDispatcherTimer
    {
        private Timer _timer;

        public event EventHandler Tick;

        public TimeSpan Interval { get; set; }

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning => _timer != null;

        public void Start()
        {
            Stop();
            _timer = new Timer(_ => loop.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        private void OnTick()
        {
            if (!IsRepeating)
            {
                Stop();
            }

            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
