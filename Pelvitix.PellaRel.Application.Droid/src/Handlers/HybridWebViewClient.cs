/*
 * Acts as the WebViewClient for CustomWebViewHandler. It routes user-tapped web links to the
 * external browser and tel links to the system launcher. After a page loads with dynamic content,
 * it injects optional CSS, waits briefly, measures the page height when the height is variable and
 * adds a link-outline style. It dismisses the progress bar after every finished load and turns SSL
 * errors and main-frame load errors into error popups.
 */
using Android.Net;
using Android.Net.Http;
using Android.OS;
using Android.Webkit;
using Pelvitix.PellaRel.Application.Core.Services.BaseModels;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Serilog;
using AWebView = Android.Webkit.WebView;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Class HybridWebViewClient.
    /// Implements the <see cref="WebViewClient" />.
    /// </summary>
    /// <seealso cref="WebViewClient" />
    public class HybridWebViewClient : WebViewClient
    {
        /// <summary>
        /// Null when built through the JNI constructor, so every use goes through a
        /// null-conditional.
        /// </summary>
        private readonly CustomWebViewHandler _customWebViewHandler;
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", "HtmlWebViewClient");

        /// <summary>
        /// Initializes a new instance of the <see cref="HybridWebViewClient" /> class.
        /// </summary>
        /// <param name="customWebViewHandler">Customwebview handlewr.</param>
        public HybridWebViewClient(CustomWebViewHandler customWebViewHandler)
        {
            _customWebViewHandler = customWebViewHandler;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HybridWebViewClient" /> class.
        /// </summary>
        /// <param name="javaReference">javaReference.</param>
        /// <param name="transfer">transfer.</param>
        public HybridWebViewClient(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// OnRedirect.
        /// </summary>
        /// <param name="view">view.</param>
        /// <param name="request">request.</param>
        /// <returns>Open.</returns>
        public override bool ShouldOverrideUrlLoading(AWebView? view, IWebResourceRequest? request)
        {
            if (request is null)
            {
                // Returning false lets the WebView perform the load itself.
                return false;
            }

            var url = request.Url?.ToString();

            // Only user-initiated, non-redirect GET requests whose URL contains "http" leave the
            // app. The browser is opened without awaiting, and returning true cancels the load
            // inside the WebView.
            if (request.HasGesture && request.Method == "GET" && !request.IsRedirect && url != null && url.Contains("http"))
            {
                Microsoft.Maui.ApplicationModel.Browser.OpenAsync(url, Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External);
                _logger.Information("Link is called with : {Url}", url);
                return true;
            }

            // Phone links go to the system launcher rather than being loaded in the WebView.
            if (request.Url?.Scheme == "tel")
            {
                Microsoft.Maui.ApplicationModel.Launcher.OpenAsync(new System.Uri(request.Url.ToString() ?? string.Empty));
                return true;
            }

            return false;
        }

        /// <summary>
        /// OnPageFinished.
        /// </summary>
        /// <param name="view">view.</param>
        /// <param name="url">url.</param>
        public override async void OnPageFinished(AWebView? view, string? url)
        {
            try
            {
                if (_customWebViewHandler?.VirtualView.HasDynamicContent ?? false)
                {
                    _customWebViewHandler.PlatformView.Settings.JavaScriptEnabled = true;

                    if (!string.IsNullOrEmpty(_customWebViewHandler.VirtualView.CustomCssSource))
                    {
                        _customWebViewHandler.PlatformView.EvaluateJavascript(AddCustomCss(_customWebViewHandler.VirtualView.CustomCssSource), null);
                    }

                    // A 50 ms pause before measuring, giving the injected stylesheet time to take
                    // effect.
                    await Task.Delay(50);

                    if (_customWebViewHandler.VirtualView.HasVariableLength)
                    {
                        // The script returns scrollHeight as a string; HeightValueCallback parses
                        // it and resizes the view.
                        _customWebViewHandler.PlatformView.EvaluateJavascript(
                        "(function(){return document.body.scrollHeight.toString();})()",
                        new HeightValueCallback(_customWebViewHandler));
                    }

                    _customWebViewHandler.PlatformView.EvaluateJavascript(
                        PreventHighlighting(),
                        null);
                }
            }
            catch (System.Exception)
            {
                // Any failure in the injection steps is logged without details, so the steps below
                // still run.
                _logger.Information("Error in Javascript");
            }

            _logger.Verbose("Finished loading: {Source}", url);

            base.OnPageFinished(view, url);
            // Runs on every finished load, whether or not the page has dynamic content or the
            // script steps failed.
            _customWebViewHandler?.VirtualView.DismissProgressBar();
        }

        /// <summary>
        /// OnReceivedSslError off the <see cref="WebViewClient" />.
        /// </summary>
        /// <param name="view">view.</param>
        /// <param name="handler">Handler.</param>
        /// <param name="error">error.</param>
        public override void OnReceivedSslError(AWebView? view, SslErrorHandler? handler, SslError? error)
        {
            // The base WebViewClient cancels the load on an SSL error; the popup is then shown on
            // top.
            base.OnReceivedSslError(view, handler, error);
            _customWebViewHandler?.VirtualView.ShowErrorPopup(new ErrorCodeContainer(ErrorCodes.ST3L01));
        }

        public override void OnReceivedError(AWebView? view, IWebResourceRequest? request, WebResourceError? error)
        {
            base.OnReceivedError(view, request, error);
            _logger.Error("Failed loading webview with error: Code {ErrorCode} {ErrorMessage}", error?.ErrorCode, error?.Description);
            // Failures of sub-resources such as images are only logged; only a main-frame failure
            // shows the popup.
            if (request?.IsForMainFrame ?? false)
            {
                _customWebViewHandler?.VirtualView.ShowErrorPopup(new ErrorCodeContainer(ErrorCodes.ST3H01));
            }
        }

        private static string PreventHighlighting()
        {
            // Appends a style that removes the focus outline on links.
            return "var style = document.createElement('style');" +
                "style.innerHTML = 'a { outline: none; }';" +
                "var head = document.getElementsByTagName('head')[0];" +
                "head.appendChild(style);";
        }

        private static string AddCustomCss(string cssSource)
        {
            // cssSource is placed inside a single-quoted JavaScript string, so it is used as the
            // stylesheet's href exactly as given.
            return
                "var link = document.createElement('link');" +
                $"link.rel = 'stylesheet';link.type = 'text/css';link.href = '{cssSource}';" +
                "document.head.appendChild(link)";
        }
    }
}
