/*
 * Declares the contract for a MAUI view that shows a WebViewSource, can take custom CSS either as
 * a source or as inline content, and raises events when its source or content height changes.
 */
using Microsoft.Maui.Controls;
using System;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    using Microsoft.Maui;
    using Microsoft.Maui.Layouts;

    public interface ICustomWebView : IView
    {
        event EventHandler<SourceChangedEventArgs> SourceChanged;
        event EventHandler<double> ContentHeightChanged;
        WebViewSource Source { get; set; }
        /// <summary>
        /// Only the CSS source is nullable, so a view may have no source while CustomCssContent is
        /// still set.
        /// </summary>
        string? CustomCssSource { get; set; }

        string CustomCssContent { get; set; }

        bool HasFadedScrollbars { get; set; }

        bool IsLocalHtmlFile { get; set; }

        bool HasDynamicContent { get; set; }

        bool HasVariableLength { get; set; }

        bool DisallowsInterceptTouchEvent { get; set; }

        bool IsEducationContent { get; set; }

        void DismissProgressBar();

        void ShowErrorPopup(ErrorCodeContainer errorCode);

        void SetHeightRequest(double heightRequest);
    }
}
