/*
 * Runs a wrapped action on disposal at most once, even when Dispose is called repeatedly or from
 * several threads.
 */
using System;
using System.Threading;

namespace Pelvitix.PellaRel.Infrastructure.Utilities;

internal sealed class ActionDisposable : IDisposable
{
    private Action _action;

    public static IDisposable Empty
    {
        get
        {
            return new ActionDisposable(() => { });
        }
    }

    public ActionDisposable(Action block)
    {
        _action = block;
    }

    public void Dispose()
    {
        // Atomically swaps in a no-op and invokes the previous action, so only the first caller
        // runs it.
        Interlocked.Exchange(ref _action, () => { }).Invoke();
    }

    public void Dispose(int k)
    {
        Interlocked.Exchange(ref _action, () => { }).Invoke();
    }
}
