// Stand-in for the Prisatix performance-monitoring SDK (not served): only the members the app calls.
// An action is timed from EnterAction to LeaveAction; finished actions are kept in memory, nothing is sent.
using System.Collections.Concurrent;
using System.Diagnostics;

namespace Prisatix.MAUI
{
    public interface IAction
    {
        void LeaveAction();
    }

    public interface IPrisatix
    {
        IAction EnterAction(string actionName);

        void Shutdown();
    }

    public class PrisatixAgent : IPrisatix
    {
        public ConcurrentQueue<(string Name, TimeSpan Duration)> CompletedActions { get; } = new();

        public bool IsShutdown { get; private set; }

        public IAction EnterAction(string actionName) => new TimedAction(this, actionName);

        public void Shutdown() => IsShutdown = true;

        private sealed class TimedAction(PrisatixAgent agent, string name) : IAction
        {
            private readonly Stopwatch v_Watch = Stopwatch.StartNew();

            public void LeaveAction()
            {
                if (!agent.IsShutdown)
                {
                    agent.CompletedActions.Enqueue((name, v_Watch.Elapsed));
                }
            }
        }
    }
}
