/*
 * WebViewClient that CustomWebViewRenderer installs to route navigation and report load results.
 * Tapped GET links that are not redirects open in the external browser, tel: links go to Launcher,
 * and other loads stay in the WebView. A finished page hides the progress bar, and an SSL or
 * main-frame error shows the content-unavailable popup. Both actions happen only when the
 * renderer's binding context is an EducationDetailViewModel.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Android.Webkit;
using Pelvitix.PellaRel.Application.Core.Controls;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using Pelvitix.PellaRel.Application.Droid.Renderers;
using Pelvitix.PellaRel.Application.Core.ViewModels.Education;
using Android.Net.Http;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class CustomWebViewClientExtended : WebViewClient
    {

        private readonly CustomWebViewRenderer _renderer;

        /// <summary>
        /// These properties read the renderer on each access, so they follow later element and
        /// binding-context changes. Both are null when the client was built from a Java handle,
        /// because _renderer stays unset.
        /// </summary>
        CustomWebView? RendererElement => (CustomWebView?)_renderer?.Element;

        ViewModelBase? Context => (ViewModelBase?)RendererElement?.BindingContext;

        public CustomWebViewClientExtended(CustomWebViewRenderer renderer)
        {
            _renderer = renderer ?? throw new ArgumentNullException(nameof(renderer));
        }

        public CustomWebViewClientExtended(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool ShouldOverrideUrlLoading(WebView? view, IWebResourceRequest? request)
        {
            if (request == null)
            {
                return false;
            }
            // This check runs first, so a tapped GET tel: link goes to Browser.OpenAsync and never
            // reaches the tel branch below.
            if (request.HasGesture && request.Method == "GET" && !request.IsRedirect)
            {
                Browser.OpenAsync(request.Url?.ToString(), BrowserLaunchMode.External);
                return true;
            }

            // tel scheme
            if (request.Url?.Scheme == "tel")
            {
                Launcher.OpenAsync(new Uri(request.Url.ToString()!));
                return true;
            }

            return false;
        }

        public override void OnPageFinished(WebView? view, String? url)
        {
            base.OnPageFinished(view, url);

            if (RendererElement == null || Context == null)
            {
                return;
            }

            if (Context is EducationDetailViewModel eval)
            {
                eval.DismissProgressBar();
            }
        }

        public override void OnReceivedSslError(WebView? view, SslErrorHandler? handler, SslError? error)
        {
            // The base call keeps Android's default SSL handling, which cancels the load, and the
            // popup is shown for every SSL error.
            base.OnReceivedSslError(view, handler, error);
            ShowErrorPopup();
        }

        public override void OnReceivedError(WebView? view, IWebResourceRequest? request, WebResourceError? error)
        {
            base.OnReceivedError(view, request, error);
            // Subresource failures such as images are ignored; only a main-frame failure, or one
            // with no request, shows the popup.
            if (request != null && !request.IsForMainFrame)
            {
                return;
            }
            ShowErrorPopup();
        }
        private void ShowErrorPopup()
        {
            if (Context is EducationDetailViewModel eval)
            {
                eval.IsBusy = false;
                eval.GenerateEducationContentUnavailablePopUp();
            }
        }
    }
}
