/*
 * Renders WordWrapButton as a MaterialButton with zero top and bottom insets and a corner radius
 * taken from an app dimension resource. The mapper starts from ViewMapper rather than the button
 * mapper, so beyond generic view properties only Text, AutomationId, TextColor and BackgroundColor
 * are mapped. Text is centred, text colour brings font size and letter spacing with it, and the
 * background colour is set without the press animator. The content description depends on whether
 * a spoken-feedback accessibility service is running.
 */
using Android.Animation;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Microsoft.Maui.Controls.Handlers;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Google.Android.Material.Button;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    public class WordWrapButtonHandler : ButtonHandler
    {
        private static readonly PropertyMapper<WordWrapButton, WordWrapButtonHandler> WordWrapButtonMapper =
            new PropertyMapper<WordWrapButton, WordWrapButtonHandler>(Microsoft.Maui.Handlers.ViewHandler.ViewMapper)
            {
                [nameof(WordWrapButton.Text)] = MapText,
                [nameof(WordWrapButton.AutomationId)] = MapAutomationId,
                [nameof(WordWrapButton.TextColor)] = MapTextColor,
                [nameof(WordWrapButton.BackgroundColor)] = MapBackgroundColor,
            };

        private static void MapTextColor(WordWrapButtonHandler handler, WordWrapButton button)
        {
            if (handler.PlatformView == null)
            {
                return;
            }

            handler.PlatformView.LetterSpacing = 0;
            // Font size is applied here in dip, so it follows TextColor mapping; letter spacing is
            // reset to zero at the same time.
            handler.PlatformView.SetTextSize(ComplexUnitType.Dip, (float)button.FontSize);

            if (button.TextColor != null)
            {
                handler.PlatformView.SetTextColor(button.TextColor.ToAndroid());
            }
        }

        private static void MapBackgroundColor(WordWrapButtonHandler handler, WordWrapButton button)
        {
            if (handler.PlatformView == null)
            {
                return;
            }

            // Clearing StateListAnimator removes the MaterialButton's press elevation animation.
            handler.PlatformView.StateListAnimator = null;

            if (button.BackgroundColor != null)
            {
                // A null BackgroundColor leaves the current background in place.
                handler.PlatformView.SetBackgroundColor(button.BackgroundColor.ToAndroid());
            }
        }

        private static void MapAutomationId(WordWrapButtonHandler handler, WordWrapButton button)
        {
            if (handler.PlatformView == null)
            {
                return;
            }

            // With a spoken-feedback service on, ContentDescription is the visible text so it is
            // read aloud; otherwise it holds AutomationId.
            if (IsAccessibilityEnabled(handler.PlatformView.Context))
            {
                handler.PlatformView.ContentDescription = button.Text;
            }
            else
            {
                handler.PlatformView.ContentDescription = button.AutomationId;
            }
        }

        private static void MapText(WordWrapButtonHandler handler, WordWrapButton button)
        {
            if (handler.PlatformView == null)
            {
                return;
            }

            handler.PlatformView.Text = button.Text;
            handler.PlatformView.TextAlignment = Android.Views.TextAlignment.Center;
        }

        protected override MaterialButton CreatePlatformView()
        {
            // Zero insets remove the vertical space MaterialButton otherwise reserves around its
            // background.
            var mb = new MaterialButton(Context) { InsetBottom = 0, InsetTop = 0 };
            mb.SetCornerRadiusResource(Resource.Dimension.Button_Corner_Radius);
            return mb;
        }

        private static bool IsAccessibilityEnabled(Context? context)
        {
            AccessibilityManager? am = (AccessibilityManager?)context?.GetSystemService(Context.AccessibilityService);
            // True only if at least one enabled service gives spoken feedback. A null context,
            // manager or list yields null, and null > 0 is false.
            return am?.GetEnabledAccessibilityServiceList(Android.AccessibilityServices.FeedbackFlags.SpokenFeedback)?.Count > 0;
        }
        /// <summary>
        /// Initializes a new instance of <see cref="WordWrapButtonHandler"/>.
        /// </summary>
        public WordWrapButtonHandler() : base(WordWrapButtonMapper)
        {
        }
    }
}
