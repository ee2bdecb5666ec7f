// Stand-in for the Android head's web view handler (CustomWebViewHandler and its web view client):
// the phone loads a web view's source when its page appears and when the source changes. A page
// that loads is shown as its text and dismisses the progress bar; a page that cannot be had shows
// the web view's error popup.
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.Stubs.Host;

internal static class PhoneWebView
{
    private static readonly HttpClient s_Http = new() { Timeout = TimeSpan.FromSeconds(30) };
    private static readonly ConditionalWeakTable<CustomWebView, string> s_Shown = new();
    private static readonly ConditionalWeakTable<CustomWebView, WebViewSource> s_Loaded = new();

    public static void Attach(CustomWebView view)
    {
        if (s_Shown.TryGetValue(view, out _))
        {
            return;
        }

        s_Shown.Add(view, string.Empty);
        // A change that a later one has overtaken is not loaded.
        view.SourceChanged += (_, e) =>
        {
            if (ReferenceEquals(e.Source, view.Source))
            {
                Load(view, e.Source);
            }
        };
        Load(view, view.Source);
    }

    /// <summary>
    /// The text of the page the web view shows.
    /// </summary>
    public static string Text(CustomWebView view) => s_Shown.TryGetValue(view, out var text) ? text : string.Empty;

    private static async void Load(CustomWebView view, WebViewSource source)
    {
        // A source that the view has loaded already is not loaded again.
        if (source == null || (s_Loaded.TryGetValue(view, out var loaded) && ReferenceEquals(loaded, source)))
        {
            return;
        }

        s_Loaded.AddOrUpdate(view, source);
        if (source is HtmlWebViewSource html)
        {
            Show(view, html.Html);
            view.DismissProgressBar();
            return;
        }

        if (source is not UrlWebViewSource { Url: { Length: > 0 } url })
        {
            Show(view, null);
            return;
        }

        string page = null;
        try
        {
            using var response = await s_Http.GetAsync(url);
            page = response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : null;
        }
        catch (Exception exception) when (exception is HttpRequestException or TaskCanceledException or InvalidOperationException)
        {
            page = null;
        }

        Show(view, page);
        if (page != null)
        {
            view.DismissProgressBar();
        }
        else
        {
            view.ShowErrorPopup(new ErrorCodeContainer(ErrorCodes.WebViewGenericLoadError));
        }
    }

    private static void Show(CustomWebView view, string html)
    {
        var text = WebUtility.HtmlDecode(Regex.Replace(html ?? string.Empty, "<[^>]+>", " "));
        s_Shown.AddOrUpdate(view, string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
    }
}
