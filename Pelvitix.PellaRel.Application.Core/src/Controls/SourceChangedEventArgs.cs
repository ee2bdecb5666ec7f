namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// The new source of a CustomWebView, which its platform handler loads.
    /// </summary>
    public class SourceChangedEventArgs : EventArgs
    {
        public SourceChangedEventArgs(WebViewSource source)
        {
            Source = source;
        }

        public WebViewSource Source { get; }
    }
}
