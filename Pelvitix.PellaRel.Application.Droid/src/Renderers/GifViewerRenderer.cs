/*
 * WebView renderer for GifViewer elements with a transparent background. It reports page load
 * start and finish back to the element through a custom WebViewClient.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Webkit;
using Pelvitix.PellaRel.Application.Core.Controls;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class GifViewerRenderer : WebViewRenderer
    {
        public GifViewerRenderer(Context? context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView>? e)
        {
            base.OnElementChanged(e);

            // Transparent so the page behind shows around the loaded content.
            if (e is { NewElement: not null } && Control is not null)
            {
                Control.SetBackgroundColor(Color.Transparent);
            }
        }

        /// <summary>
        /// Each call creates a new client bound to the renderer's current element.
        /// </summary>
        protected override WebViewClient GetWebViewClient() => new HtmlWebViewClient(this);

        private class HtmlWebViewClient : FormsWebViewClient
        {
            private readonly GifViewer? gifViewer;

            public HtmlWebViewClient(GifViewerRenderer renderer) : base(renderer)
            {
                // The element is captured once, so later element changes are not seen by this
                // client.
                gifViewer = (GifViewer?)renderer.Element;
            }

            /// <summary>
            /// Used when the client is created from a Java handle; gifViewer stays null, so the
            /// load callbacks do nothing.
            /// </summary>
            public HtmlWebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public override void OnPageStarted(global::Android.Webkit.WebView? view, string? url, Bitmap? favicon)
            {
                base.OnPageStarted(view, url, favicon);
                // The element hears of a load only after the base WebView client has handled it.
                gifViewer?.InvokePageLoading();
            }

            public override void OnPageFinished(global::Android.Webkit.WebView? view, string? url)
            {
                base.OnPageFinished(view, url);
                gifViewer?.InvokePageLoaded();
            }
        }
    }
}
