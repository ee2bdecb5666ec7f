/*
 * Android WebView renderer that enables JavaScript and overview-mode loading and installs
 * CustomWebViewClientExtended as the client. Terms-of-use and privacy-statement pages get a scroll
 * cue. When Source changes, the renderer reconfigures the embedded native WebView, clears its
 * state and loads the CustomWebView's Url directly.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.Webkit;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Education;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Microsoft.AppCenter.Ingestion.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Xamarin.Essentials.Permissions;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        public CustomWebViewRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Webkit.WebView CreateNativeControl()
        {
            var webView = base.CreateNativeControl();
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.LoadWithOverviewMode = true;
            // This runs while the native control is created, so only a BindingContext already set
            // on Element at that moment adds the cue.
            AddScrollableContentVisibleCueTo(webView!);
            return webView!;
        }

        protected override WebViewClient GetWebViewClient()
        {
            return new CustomWebViewClientExtended(this);
        }

        private void AddScrollableContentVisibleCueTo(global::Android.Webkit.WebView webView)
        {
            if (Element?.BindingContext is TermsOfUseViewModel ||
                Element?.BindingContext is PrivacyStatementViewModel)
            {
                webView.ScrollbarFadingEnabled = false; // Disable Default Scrollbar
                webView.VerticalFadingEdgeEnabled = true;
                // The scrollbar stays visible and a 100-pixel fading edge hints that more content
                // lies below.
                webView.SetFadingEdgeLength(100); // Fading Edge length on the right scrollbar
            } 
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == "Source")
            {
                // The first child of Control is taken as the WebView; when there is no child,
                // nothing is reloaded.
                var webView = (global::Android.Webkit.WebView)Control.GetChildAt(0);
                if (webView is not null)
                {
                    webView.InvokeZoomPicker();
                    webView.SetFitsSystemWindows(true);
                    webView.Settings.JavaScriptEnabled = true;
                    webView.Settings.LoadWithOverviewMode = true;
                    webView.Settings.UseWideViewPort = true;
                    // Clearing cache, history and form data before every load makes each Source
                    // change start fresh, with no back stack.
                    webView.ClearCache(true);
                    webView.ClearHistory();
                    webView.ClearFormData();
                    // Only a CustomWebView sender supplies a Url; with a plain WebView the
                    // settings change but no page loads here.
                    CustomWebView? cWebView = sender as CustomWebView;
                    if (cWebView != null)
                    {
                        webView.LoadUrl(cWebView.Url);
                    }
                }
            }
        }
    }
}
