/*
 * Holds web content settings for a MAUI view as bindable properties and passes events between
 * whatever drives the view and its binding context. Assigning a new Source raises SourceChanged
 * through the view's dispatcher. A caller can report measured content height through
 * OnContentHeightChanged and apply a height with SetHeightRequest. When the binding context is an
 * EducationDetailViewModel, a caller can also dismiss its progress bar or show its
 * content-unavailable popup. Source is the only property with a change callback; the others just
 * store their values.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class CustomWebView : View, ICustomWebView
    {
        public event System.EventHandler<SourceChangedEventArgs>? SourceChanged;
        /// <summary>
        /// Raised only from OnContentHeightChanged, which passes the height through unchanged, with
        /// no range check or rounding.
        /// </summary>
        public event System.EventHandler<double>? ContentHeightChanged;
        public void OnContentHeightChanged(double height)
            => ContentHeightChanged?.Invoke(this, height);
        #region Properties
        /// <summary>
        /// Unlike the other property fields this one is private, so code outside the class cannot
        /// pass it to calls such as SetBinding; it is reachable only through the HasFadedScrollbars
        /// property.
        /// </summary>
        private static readonly BindableProperty hasFadedScrollbarsProperty =
            BindableProperty.Create(nameof(HasFadedScrollbars), typeof(bool), typeof(CustomWebView), default(bool), BindingMode.TwoWay);

        public static readonly BindableProperty IsLocalHtmlFileProperty =
            BindableProperty.Create(nameof(IsLocalHtmlFile), typeof(bool), typeof(CustomWebView), default(bool), BindingMode.TwoWay);

        public static readonly BindableProperty HasDynamicContentProperty =
            BindableProperty.Create(nameof(HasDynamicContent), typeof(bool), typeof(CustomWebView), default(bool), BindingMode.TwoWay);

        public static readonly BindableProperty HasVariableLengthProperty =
            BindableProperty.Create(nameof(HasVariableLength), typeof(bool), typeof(CustomWebView), default(bool), BindingMode.TwoWay);

        /// <summary>
        /// The default is null, so Source reads null until assigned. BindableObject runs
        /// OnSourceChanged only when the new value differs from the current one, so assigning the
        /// same source again raises no SourceChanged.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(WebViewSource), typeof(CustomWebView), null, BindingMode.TwoWay,
                propertyChanged: OnSourceChanged);
        static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bindable is CustomWebView view) == false)
            {
                return;
            }

            // Dispatch queues the event instead of raising it inside the setter, so subscribers
            // run on the view's dispatcher after SetValue returns. A null newValue, or one that is
            // not a WebViewSource, produces event args with a null source.
            bindable.Dispatcher.Dispatch(() => view?.SourceChanged?.Invoke(view, new SourceChangedEventArgs(newValue as WebViewSource)));
        }
        public static readonly BindableProperty DisallowsInterceptTouchEventProperty =
            BindableProperty.Create(nameof(DisallowsInterceptTouchEvent), typeof(bool), typeof(CustomWebView), default(bool), BindingMode.TwoWay);

        public WebViewSource Source
        {
            get => (WebViewSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool HasFadedScrollbars
        {
            get => (bool)GetValue(hasFadedScrollbarsProperty);
            set => SetValue(hasFadedScrollbarsProperty, value);
        }

        public bool IsLocalHtmlFile
        {
            get => (bool)GetValue(IsLocalHtmlFileProperty);
            set => SetValue(IsLocalHtmlFileProperty, value);
        }

        public bool HasDynamicContent
        {
            get => (bool)GetValue(HasDynamicContentProperty);
            set
            {
                SetValue(HasDynamicContentProperty, value);
            }
        }

        public bool HasVariableLength
        {
            get => (bool)GetValue(HasVariableLengthProperty);
            set
            {
                SetValue(HasVariableLengthProperty, value);
            }
        }

        public bool DisallowsInterceptTouchEvent
        {
            get
            {
                return (bool)GetValue(DisallowsInterceptTouchEventProperty);
            }
            set
            {
                SetValue(DisallowsInterceptTouchEventProperty, value);
            }
        }


        /// <summary>
        /// The default is an empty string rather than null, so CustomCssSource and CustomCssContent
        /// read as "" until they are set.
        /// </summary>
        public static readonly BindableProperty CustomCssSourceProperty =
               BindableProperty.Create(nameof(CustomCssSource), typeof(string), typeof(CustomWebView), "", BindingMode.TwoWay);
        public string CustomCssSource
        {
            get => (string)GetValue(CustomCssSourceProperty);
            set => SetValue(CustomCssSourceProperty, value);
        }

        public static readonly BindableProperty CustomCssContentProperty =
            BindableProperty.Create(nameof(CustomCssContent), typeof(string), typeof(CustomWebView), "", BindingMode.TwoWay);
        public string CustomCssContent
        {
            get => (string)GetValue(CustomCssContentProperty);
            set => SetValue(CustomCssContentProperty, value);
        }

        public static readonly BindableProperty IsEducationContentProperty =
            BindableProperty.Create(nameof(IsEducationContent), typeof(bool), typeof(CustomWebView), default(bool), BindingMode.TwoWay);
        public bool IsEducationContent
        {
            get => (bool)GetValue(IsEducationContentProperty);
            set
            {
                SetValue(IsEducationContentProperty, value);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to dismiss Progress Bar
        /// </summary>
        public void DismissProgressBar()
        {
            // The call does nothing unless the binding context is an EducationDetailViewModel; a
            // null or different context is ignored without error.
            if (BindingContext is ViewModels.Education.EducationDetailViewModel context)
            {
                context.DismissProgressBar();
            }
        }
        /// <summary>
        /// Method to show eror popup
        /// </summary>
        public void ShowErrorPopup(ErrorCodeContainer errorCode)
        {
            // For an EducationDetailViewModel context, this ends the loading state first, by
            // dismissing the progress bar and clearing IsBusy, and then hands the error code to
            // the popup generator. Any other context ignores the call.
            if (BindingContext is ViewModels.Education.EducationDetailViewModel context)
            {
                context.DismissProgressBar();
                context.IsBusy = false;
                context.GenerateEducationContentUnavailablePopUp(errorCode);
            }
        }

        /// <summary>
        /// Set height to CustomWebview
        /// </summary>
        /// <param name="heightRequest"></param>
        public void SetHeightRequest(double heightRequest)
        {
            // The value is applied as given, with no clamping. Changing HeightRequest makes MAUI
            // re-measure the view, so this is how a reported content height is meant to resize it.
            this.HeightRequest = heightRequest;
        }
        #endregion
    }
}
