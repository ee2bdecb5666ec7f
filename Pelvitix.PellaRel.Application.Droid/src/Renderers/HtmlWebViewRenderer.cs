using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Serilog;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AWebView = Android.Webkit.WebView;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    /// <summary>
    /// Html web view renderer.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.Platform.Android.WebViewRenderer" />
    public class HtmlWebViewRenderer : WebViewRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlWebViewRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public HtmlWebViewRenderer(Context context) : base(context)
        {

        }

        /// <summary>
        /// Gets the web view client.
        /// </summary>
        /// <returns></returns>
        protected override WebViewClient GetWebViewClient()
        {
            return new HtmlWebViewClient(this);
        }

        /// <summary>
        /// Creates the native control.
        /// </summary>
        /// <returns></returns>
        protected override AWebView CreateNativeControl()
        {
            // With no context no native view can be built, so null is returned.
            if (Context == null) { return null; }
            // The native view fills its parent; the height is later set from the page content.
            AWebView native = new AWebView(Context) { LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) };
            return native;
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            var view = e.NewElement as HtmlWebView;
            var webView = Control;

            if (Control != null && view != null)
            {
                if (!string.IsNullOrEmpty(view.UrlSource))
                {
                    webView.LoadUrl(view.UrlSource);
                }

                webView.VerticalScrollBarEnabled = false;
                webView.HorizontalScrollBarEnabled = false;
                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.LoadWithOverviewMode = true;
                if (Element != null)
                {
                    Control.ContentDescription = Element.AutomationId;
                }
            }
        }

        /// <summary>
        /// Dispatches the touch event.
        /// </summary>
        /// <param name="e">The <see cref="MotionEvent"/> instance containing the event data.</param>
        /// <returns></returns>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // On the help page the parent is told not to intercept touches, so drags scroll the
            // web content rather than the surrounding sheet.
            if (this.Element.BindingContext is HelpPageSheetViewModel)
            {
                this.Parent?.RequestDisallowInterceptTouchEvent(true);
            }
            return base.DispatchTouchEvent(e);
        }

        /// <summary>
        /// Html web view client.
        /// </summary>
        /// <seealso cref="FormsWebViewClient" />
        private class HtmlWebViewClient : FormsWebViewClient
        {
            private bool _disposed = false;
            HtmlWebView v_FormsWebView;
            private readonly ILogger _logger;
            /// <summary>
            /// Initializes a new instance of the <see cref="HtmlWebViewClient"/> class.
            /// </summary>
            /// <param name="renderer">The renderer.</param>
            public HtmlWebViewClient(HtmlWebViewRenderer renderer) : base(renderer)
            {
                _logger = Log.Logger.ForContext("SourceContext", nameof(HtmlWebViewClient));
                v_FormsWebView = renderer.Element as HtmlWebView;
            }

            /// <summary>
            /// Called when [page finished].
            /// </summary>
            /// <param name="view">The view.</param>
            /// <param name="url">The URL.</param>
            public override async void OnPageFinished(AWebView view, string url)
            {
                if (v_FormsWebView != null)
                {
                    view.Settings.JavaScriptEnabled = true;
                    if (!string.IsNullOrEmpty(v_FormsWebView.CustomCssSource))
                    {
                        view.EvaluateJavascript(HtmlWebView.AddCustomCss(v_FormsWebView.CustomCssSource), null);
                    }

                    // The short delay lets the injected CSS take effect before the height is
                    // measured, so the measured height includes the styling.
                    await Task.Delay(50);
                    // The page's scroll height becomes the view's HeightRequest, so the view grows
                    // to its content instead of scrolling inside itself.
                    var actualHeight = await v_FormsWebView.EvaluateJavaScriptAsync("(function(){return document.body.scrollHeight;})()");
                    v_FormsWebView.HeightRequest = Convert.ToDouble(actualHeight);
                }
                // This runs even when no HtmlWebView is attached, so highlighting is blocked on
                // every finished page.
                view.EvaluateJavascript(HtmlWebView.PreventHighlighting(), null);

                base.OnPageFinished(view, url);
            }

            public override bool ShouldOverrideUrlLoading(AWebView view, IWebResourceRequest request)
            {
                var url = request.Url?.ToString();
                // Only user-tapped, non-redirect GET links whose URL contains "http" leave the app
                // for the external browser; returning true stops the web view from loading them
                // itself.
                if (url != null && request.HasGesture && request.Method == "GET" && !request.IsRedirect && url.Contains("http"))
                {
                    Xamarin.Essentials.Browser.OpenAsync(url, Xamarin.Essentials.BrowserLaunchMode.External);
                    {
                        _logger.Information("Link is called with : {Url}", url);
                    }
                    return true;
                }
                return base.ShouldOverrideUrlLoading(view, request);
            }

            /// <summary>
            /// Releases unmanaged and - optionally - managed resources.
            /// </summary>
            /// <param name="disposing">
            /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
            /// </param>
            protected override void Dispose(bool disposing)
            {
                // Dispose runs its body once; the flag is set only on a managed dispose, so a
                // finalizer-path call can still reach the base again.
                if (_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Free any other managed objects here.
                    v_FormsWebView = null;

                    _disposed = true;
                }

                //Cal the base class implementation.
                base.Dispose(disposing);
            }
        }
    }
}
