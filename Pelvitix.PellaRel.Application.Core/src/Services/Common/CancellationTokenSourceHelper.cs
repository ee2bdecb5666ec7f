namespace Pelvitix.PellaRel.Application.Core.Services.Common;

/// <summary>
/// A cancellation token source that tells whether it has been disposed.
/// </summary>
public class CancellationTokenSourceHelper : CancellationTokenSource
{
    public bool IsTokenDisposed { get; private set; }

    protected override void Dispose(bool disposing)
    {
        IsTokenDisposed = true;
        base.Dispose(disposing);
    }
}
