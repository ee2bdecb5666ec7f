/*
 * Reads the page height returned by JavaScript evaluation and resizes the WebView to it in pixels,
 * then reports that pixel height to the CustomWebView. Every failure is logged at Information
 * level and never rethrown.
 */
using Android.Graphics;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Pelvitix.PellaRel.Application.Core.Controls;
using Serilog;
using System.Text.RegularExpressions;
using AWebView = Android.Webkit.WebView;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Height Value callback.
    /// </summary>
    public class HeightValueCallback : Java.Lang.Object, IValueCallback
    {
        /// <summary>
        /// Gives access to the PlatformView to resize and the VirtualView to notify.
        /// </summary>
        private readonly CustomWebViewHandler _handler;

        /// <summary>
        /// Gets logger.
        /// </summary>
        protected static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(HeightValueCallback));

        /// <summary>
        /// Initializes a new instance of the <see cref="HeightValueCallback" /> class.
        /// </summary>
        /// <param name="handler">handler.</param>
        public HeightValueCallback(CustomWebViewHandler handler)
        {
            _handler = handler;
        }

        /// <summary>
        /// on value received.
        /// </summary>
        /// <param name="value">value.</param>
        public void OnReceiveValue(Java.Lang.Object? value)
        {
            try
            {
                // All non-digit characters are stripped before parsing, so a JSON-quoted result
                // such as "1200" with quotes becomes 1200; a value with no digits fails to parse
                // and returns early.
                if (!int.TryParse(
                     Regex.Replace(value.ToString()!, "[^0-9]", string.Empty, RegexOptions.None, TimeSpan.FromSeconds(30)),
                     out int height))
                {
                    Logger.Information("Could not parse height value");
                    return;
                }

                float density = _handler.PlatformView.Context!.Resources!.DisplayMetrics!.Density;
                // Multiplies by density. Example: 1200 with density 2.0 gives 2400.
                int scaledHeight = (int)(height * density);

                // Width fills the parent; height is the scaled pixel value.
                var layoutParams =
                    new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, scaledHeight);
                _handler.PlatformView.LayoutParameters = layoutParams;

                (_handler.VirtualView as CustomWebView)?.OnContentHeightChanged(scaledHeight);
            }
            catch (RegexMatchTimeoutException regexException)
            {
                // A regex timeout and any other exception are both logged; the layout then stays
                // as it was.
                Logger.Information(regexException, "Regex timeout error happened : ({Message}))", regexException.Message);
            }
            catch (System.Exception ex)
            {
                Logger.Information(ex, "Generic error happened during regex operation: {Message}", ex.Message);
            }
        }
    }
}
