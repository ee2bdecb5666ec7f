/*
 * Page renderer that gives each page a default AutomationId and tints the Android status bar to
 * match the page. The colour comes from the page's NavigationPage bar background or, failing that,
 * its background colour. The status bar icon style is then chosen from that colour's luminosity.
 * The update runs both when the native view attaches to a window and whenever the page raises
 * Appearing. The subscription to Appearing is moved between pages on element change and dropped on
 * dispose.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class ContentPageRendererExt : PageRenderer
    {
        /// <summary>
        /// Passed to SetSystemBarsAppearance as both the value and the mask, so only this one
        /// appearance bit changes; zero in the value clears that bit.
        /// </summary>
        private const int SystemBarLightColor = 0x00000008;
        private const int SystemBarDarkColor = 0;

        public ContentPageRendererExt(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                e.OldElement.Appearing -= OnPageAppearing;
            }

            if (e.NewElement != null)
            {
                e.NewElement.Appearing += OnPageAppearing;
                // Pages without an AutomationId get one from their type name, e.g. a page of type
                // LoginPage becomes "AILoginPage".
                if (string.IsNullOrEmpty(e.NewElement.AutomationId))
                {
                    e.NewElement.AutomationId = $"AI{e.NewElement.GetType().Name}";
                }
            }
        }

        /// <summary>
        /// Unsubscribing here stops a page that outlives this renderer from calling back into it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null)
            {
                Element.Appearing -= OnPageAppearing;
            }

            base.Dispose(disposing);
        }

        private void OnPageAppearing(object sender, EventArgs e)
        {
            UpdateStatusBarColor();
        }

        /// <summary>
        /// Covers the first display, which can happen before the Appearing handler runs.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            UpdateStatusBarColor();
        }

        private void UpdateStatusBarColor()
        {
            // Assumes the element is a ContentPage; any other page type makes this cast throw.
            var contentPage = (ContentPage)Element;
            var barBackgroundColor = (Color)contentPage.GetValue(NavigationPage.BarBackgroundColorProperty);

            if (barBackgroundColor == Color.Default)
            {
                barBackgroundColor = contentPage.BackgroundColor;
            }

            // Neither colour set means the status bar is left as it is.
            if (barBackgroundColor == Color.Default)
            {
                return;
            }

            var currentWindow = GetCurrentWindow();
            currentWindow.SetStatusBarColor(barBackgroundColor.ToAndroid());

            // Luminosity is HSL lightness, (max+min)/2, so navy (0,0,0.5) gives 0.25 and counts as
            // a dark background that needs light icons.
            bool isDarkContent = barBackgroundColor.Luminosity < 0.5;

            // The colour is always applied, but the icon flags are rewritten only when their
            // current value differs from the target.
            if (!IsColorChangeRequired(currentWindow, isDarkContent))
            {
                return;
            }

            ClearFlags(currentWindow);

            if (isDarkContent)
            {
                // API 30 and later use WindowInsetsController, while older versions fall back to
                // the deprecated SystemUiVisibility flags.
                if ((int)Build.VERSION.SdkInt >= 30)
                {
                    currentWindow.DecorView.WindowInsetsController!.SetSystemBarsAppearance(SystemBarDarkColor, SystemBarLightColor);
                    return;
                }

                currentWindow.DecorView.SystemUiVisibility = SystemBarDarkColor;
            }
            else
            {
                if ((int)Build.VERSION.SdkInt >= 30)
                {
                    currentWindow.DecorView.WindowInsetsController!.SetSystemBarsAppearance(SystemBarLightColor, SystemBarLightColor);
                    return;
                }

                currentWindow.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
            }
        }

        /// <summary>
        /// Compares the whole current appearance or visibility value with the exact target, so any
        /// other bit set also counts as needing a change.
        /// </summary>
        private bool IsColorChangeRequired(global::Android.Views.Window currentWindow, bool isDarkContent)
        {
            if (isDarkContent)
            {
                return GetPreviousColor(currentWindow) != SystemBarDarkColor;
            }

            if ((int)Build.VERSION.SdkInt >= 30)
            {
                return GetPreviousColor(currentWindow) != SystemBarLightColor;
            }

            return GetPreviousColor(currentWindow) != (int)SystemUiFlags.LightStatusBar;
        }

        private int GetPreviousColor(global::Android.Views.Window currentWindow)
        {
            if ((int)Build.VERSION.SdkInt >= 30)
            {
                return (int)currentWindow.DecorView.WindowInsetsController!.SystemBarsAppearance;
            }

            return (int)currentWindow.DecorView.SystemUiVisibility;
        }

        private global::Android.Views.Window GetCurrentWindow()
        {
            // Uses the window of the activity held in MainActivity.Instance, not this view's own
            // context.
            return ((Activity)MainActivity.Instance).Window;
        }

        /// <summary>
        /// Removing translucency and enabling DrawsSystemBarBackgrounds lets the window paint the
        /// status bar with the colour set by SetStatusBarColor.
        /// </summary>
        private static void ClearFlags(global::Android.Views.Window window)
        {
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
        }
    }
}
