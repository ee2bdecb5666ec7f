/*
 * Builds the row template for a list on the heart-rate data-sharing onboarding page. Each row is a
 * two-column grid holding a text label and an image button, and both are bound to the row's item.
 * Colours and the image converter come from FindResource, which searches the page's resources and
 * then the application's.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Application.Core.PatientDataSharing.ViewModels;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

public partial class HeartRatePdsOnBoardingView : ContentPage
{
    private DataTemplate CreateItemTemplate()
    {
        // The factory runs for each cell the list creates, so every row gets its own grid, label
        // and button.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(20, 0, 20, 14)
            };

            // The "as Color" cast means a missing or non-Color resource leaves TextColor null.
            var label = new Label
            {
                AutomationId = "",
                FontFamily = "",
                FontSize = 17,
                LineHeight = 1.76,
                TextColor = FindResource("") as Color,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(label, 0);
            label.SetBinding(Label.TextProperty, new Binding(""));
            grid.Children.Add(label);

            var button = new ImageButton
            {
                AutomationId = "",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                Opacity = 0.69,
                BackgroundColor = Colors.Transparent
            };
            Grid.SetColumn(button, 1);
            // If no converter resource is found, the cast gives null and the binding passes the
            // value through unconverted.
            button.SetBinding(ImageButton.SourceProperty, new Binding("", converter: FindResource("") as IValueConverter));
            grid.Children.Add(button);

            // The grid is wrapped in a ViewCell because a list's item template must produce a
            // Cell.
            return new ViewCell { View = grid };
        });
    }

    /// <summary>
    /// Page resources take priority over application resources with the same key; a key found in
    /// neither returns null.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        var application = Microsoft.Maui.Controls.Application.Current;
        if (application != null && application.Resources.TryGetValue(key, out var appValue))
        {
            return appValue;
        }

        return null;
    }
}
