/*
 * Builds a full-screen waiting view shown during sign-in: a dimmed black overlay covering the
 * whole area, with a running activity indicator centered on top. All of the work happens in the
 * constructor, which nests the indicator in a fixed-width grid, the grid in a centered stack, and
 * both the overlay and the stack in one absolute layout that becomes the view's content.
 */
using Microsoft.Maui.Layouts;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.SignIn
{
    /// <summary>
    /// Represents the signIn waiting Popup
    /// </summary>
    public class SignInWaitingView : ContentView
    {
        public SignInWaitingView()
        {
            var absLayout = new AbsoluteLayout
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                AutomationId = "SignInWaitingViewAbsoluteLayout"
            };

            ContentView overlay = new()
            {

                BackgroundColor = Colors.Black,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Opacity = 0.7,
            };
            // Proportional bounds of 0,0,1,1 with the All flag make the overlay span the entire
            // layout at any size, so the dimming covers the full screen.
            AbsoluteLayout.SetLayoutBounds(overlay, new Rect(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(overlay, AbsoluteLayoutFlags.All);

            var loadingPageView = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(25, 0, 25, 0)
            };

            // The stack also gets full bounds, and its Center options then place the 350-wide grid
            // in the middle of that area.
            AbsoluteLayout.SetLayoutBounds(loadingPageView, new Rect(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(loadingPageView, AbsoluteLayoutFlags.All);

            var indicatorView = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 350,
                Padding = new Thickness(30),
                RowDefinitions =
                {
                    new RowDefinition{Height = GridLength.Auto },
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                },
            };

            // Requires Application.Current to be set and its resources to hold this key with a
            // value castable to Color, so the view can only be built once the app's resources are
            // loaded.
            var signInProgess = new ActivityIndicator
            {
                IsVisible = true,
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = (Color)Microsoft.Maui.Controls.Application.Current!.Resources["onBtnPopUpSelectedColorBrush"]
            };



            indicatorView.Add(signInProgess, 0, 0);


            loadingPageView.Add(indicatorView);



            // Children added later are drawn above earlier ones, so the overlay must be added
            // first to stay beneath the indicator.
            absLayout.Add(overlay);
            absLayout.Add(loadingPageView);

            Content = absLayout;

        }

    }
}
