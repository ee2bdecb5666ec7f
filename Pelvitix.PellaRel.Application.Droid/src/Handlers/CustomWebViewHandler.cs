/*
 * Hosts an ICustomWebView in an Android WebView. The WebView is created with JavaScript on, its
 * cache, history and form data cleared, and a HybridWebViewClient that holds this handler so page
 * and error events can reach the virtual view. The source is loaded at connect and again on every
 * SourceChanged event. For dynamic content the handler also hides the scrollbars and copies
 * AutomationId into ContentDescription.
 */
using Android.Net.Http;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.BaseModels;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Microsoft.Maui.Handlers;
using Serilog;
using AWebView = Android.Webkit.WebView;
using Microsoft.Maui;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Defines the <see cref="CustomWebViewHandler" />.
    /// </summary>
    public class CustomWebViewHandler : ViewHandler<ICustomWebView, AWebView>
    {
        /// <summary>
        /// Based on the plain ViewMapper, so besides the generic view properties only
        /// HasFadedScrollbars is mapped here.
        /// </summary>
        private static readonly PropertyMapper<ICustomWebView, CustomWebViewHandler> HybridWebViewMapper = new(ViewHandler.ViewMapper)
        {
            { nameof(ICustomWebView.HasFadedScrollbars), MapHasFadedScrollbars },
        };

        /// <summary>
        /// Gets logger.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(CustomWebViewHandler));

        /// <summary>
        /// Acts only when the value is true; setting it back to false does not restore the default
        /// scrollbar behaviour.
        /// </summary>
        private static void MapHasFadedScrollbars(CustomWebViewHandler handler, ICustomWebView view)
        {
            if (view.HasFadedScrollbars)
            {
                AddScrollableContentVisibleCueTo(handler.PlatformView);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomWebViewHandler" /> class.
        /// </summary>
        public CustomWebViewHandler() : base(HybridWebViewMapper)
        {
        }

        /// <summary>
        /// Subscribed in ConnectHandler; reloads the new source and, for dynamic content, reapplies
        /// the scrollbar and description settings, matching the connect path.
        /// </summary>
        private void VirtualView_SourceChanged(object? sender, SourceChangedEventArgs e)
        {
            LoadSource(e.Source, PlatformView);

            if (VirtualView.HasDynamicContent)
            {
                EnablePlatformView(PlatformView);
                PlatformView.ContentDescription = VirtualView.AutomationId;
            }
        }

        /// <summary>
        /// create Platform control for WEbView.
        /// </summary>
        /// <returns>Open.</returns>
        protected override AWebView CreatePlatformView()
        {
            // CreatePlatformView runs before ConnectHandler, so VirtualView's HasDynamicContent is
            // already readable here.
            var webView = new AWebView(Context);

            if (VirtualView.HasDynamicContent)
            {
                // Dynamic content fills its parent; HeightValueCallback may later replace these
                // layout parameters with a measured height.
                webView.LayoutParameters =
                    new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            }

            webView.InvokeZoomPicker();
            webView.SetFitsSystemWindows(true);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.LoadWithOverviewMode = true;

            // for clearing the cache - On/Off Line handling in webview
            webView.ClearCache(true);
            webView.ClearHistory();
            webView.ClearFormData();
            // The client keeps this handler so it can reach PlatformView and VirtualView after
            // each page load.
            webView.SetWebViewClient(new HybridWebViewClient(this));
            return webView;
        }

        private static void AddScrollableContentVisibleCueTo(AWebView webView)
        {
            webView.ScrollbarFadingEnabled = false;
            webView.VerticalFadingEdgeEnabled = true;
            // The faded edge is 100 px long; with scrollbar fading turned off, the scrollbar stays
            // visible as a cue that more content can be scrolled.
            webView.SetFadingEdgeLength(100);
        }

        /// <summary>
        /// Connect Handler.
        /// </summary>
        /// <param name="platformView">Open.</param>
        protected override void ConnectHandler(AWebView platformView)
        {
            base.ConnectHandler(platformView);

            // For making webview data scrollable below code is added
            if (VirtualView.DisallowsInterceptTouchEvent)
            {
                // Asks the parent views not to intercept touch events, so the web content gets the
                // scroll gestures itself.
                platformView.RequestDisallowInterceptTouchEvent(true);
            }

            if (VirtualView.Source is not null)
            {
                LoadSource(VirtualView.Source, PlatformView);

                if (VirtualView.HasDynamicContent)
                {
                    EnablePlatformView(platformView);

                    platformView.ContentDescription = VirtualView.AutomationId;
                }
            }

            // Paired with the unsubscription in DisconnectHandler so the virtual view holds no
            // reference to a disconnected handler.
            VirtualView.SourceChanged += VirtualView_SourceChanged;
        }

        private static void EnablePlatformView(AWebView platformView)
        {
            platformView.VerticalScrollBarEnabled = false;
            platformView.HorizontalScrollBarEnabled = false;
            platformView.Settings.JavaScriptEnabled = true;
            platformView.Settings.LoadWithOverviewMode = true;
        }

        /// <summary>
        /// Disconnect Handler.
        /// </summary>
        /// <param name="platformView">Open.</param>
        protected override void DisconnectHandler(AWebView platformView)
        {
            base.DisconnectHandler(platformView);

            VirtualView.SourceChanged -= VirtualView_SourceChanged;
        }

        /// <summary>
        /// Only URL and HTML sources are loaded; any other WebViewSource type, or null, loads
        /// nothing.
        /// </summary>
        private static void LoadSource(Microsoft.Maui.Controls.WebViewSource source, AWebView control)
        {
            if (source is Microsoft.Maui.Controls.UrlWebViewSource urlWebViewSource)
            {
                Logger.Verbose("Load WebView from URL Source: {Source}", urlWebViewSource.Url);
                control.LoadUrl(urlWebViewSource.Url);
            }
            else if (source is Microsoft.Maui.Controls.HtmlWebViewSource htmlWebViewSource)
            {
                Logger.Verbose("Load WebView from HTML Source: {Source}", htmlWebViewSource.Html);
                // HTML is loaded as UTF-8 text/html with no base URL and no history URL.
                control.LoadDataWithBaseURL(null, htmlWebViewSource.Html, "text/html", "UTF-8", null);
            }
        }
    }
}
