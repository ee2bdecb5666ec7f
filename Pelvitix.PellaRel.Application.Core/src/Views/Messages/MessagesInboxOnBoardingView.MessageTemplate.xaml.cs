/*
 * Builds in code the visual tree for one inbox message row and looks up its colours, styles and
 * converters by key. LoadMessageItemTemplate makes a fixed-height Grid and places a read-state
 * marker, sender, subject, preview, a date with an arrow, and a divider in it. Text, visibility
 * and automation ids are bound to properties of the row's BindingContext. Every resource goes
 * through FindResource, which checks the page dictionary before the application one, so a missing
 * key stops the build with an exception instead of leaving a blank value.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace Pelvitix.PellaRel.Application.Core.Views.Messages;

public partial class MessagesInboxOnBoardingView : ContentPage
{
    /// <summary>
    /// Colour components are in the 0 to 1 range with alpha 1. The same instance feeds both the
    /// fill and the stroke of the filled marker, so changing it here recolours the whole dot.
    /// </summary>
    private static readonly Color UnreadMarkerColor = new Color(0f, 0.6627451f, 0.8784314f, 1f);

    /// <summary>
    /// Returns a new Grid on each call, so every row gets its own controls and bindings. Only the
    /// static colour and the resolved resources are shared between rows.
    /// </summary>
    private Grid LoadMessageItemTemplate()
    {
        // HeightRequest fixes the row at 100 units, so the Star row holding the preview only gets
        // the height the two Auto rows leave over.
        var grid = new Grid
        {
            Margin = new Thickness(0d, 0d, 10d, 15d),
            ColumnSpacing = 5d,
            RowSpacing = 6d,
            Padding = new Thickness(10d, 0d, 0d, 0d),
            HeightRequest = 100d,
        };
        grid.BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 33263));

        // Row 0 holds the sender and date, row 1 the subject and row 2 the preview. The columns
        // are marker, stretching text, and date, so the middle column takes all spare width.
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        // Both markers default to row 0, column 0 and draw over each other. Each has its own
        // visibility binding, so which dot shows depends entirely on those bound values.
        var filledMarker = new Microsoft.Maui.Controls.Shapes.Path
        {
            Fill = new SolidColorBrush(UnreadMarkerColor),
        };
        filledMarker.Style = (Style)FindResource(rzyoila2.vysdv5xf("", 21124));
        filledMarker.Stroke = new SolidColorBrush(UnreadMarkerColor);
        filledMarker.SetBinding(VisualElement.IsVisibleProperty, new Binding(rzyoila2.vysdv5xf("ઍષઑપખડથઠ", 2756)));
        // A radius of 5 around (8, 8) draws the circle from 3 to 13 on each axis, and that sets
        // the width of the marker's Auto column.
        filledMarker.Data = new EllipseGeometry { Center = new Point(8d, 8d), RadiusX = 5d, RadiusY = 5d };
        grid.Children.Add(filledMarker);

        var outlineMarker = new Microsoft.Maui.Controls.Shapes.Path();
        outlineMarker.Style = (Style)FindResource(rzyoila2.vysdv5xf("", 21124));
        outlineMarker.SetBinding(VisualElement.IsVisibleProperty, new Binding(rzyoila2.vysdv5xf("", 63215)));
        outlineMarker.Data = new EllipseGeometry { Center = new Point(8d, 8d), RadiusX = 5d, RadiusY = 5d };
        grid.Children.Add(outlineMarker);

        var senderLabel = new Label
        {
            Margin = new Thickness(7d, 14d, 0d, 0d),
            VerticalTextAlignment = TextAlignment.Center,
            FontFamily = rzyoila2.vysdv5xf("БийУЅваТлжХ", 1111),
            FontSize = 12d,
        };
        Grid.SetColumn(senderLabel, 1);
        senderLabel.SetBinding(Element.AutomationIdProperty, new Binding(rzyoila2.vysdv5xf("", 58948)));
        senderLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 34733)));
        // The converter derives the sender's text colour from the bound value, so the colour
        // follows the data rather than a fixed resource.
        senderLabel.SetBinding(Label.TextColorProperty, new Binding(rzyoila2.vysdv5xf("", 57560),
            converter: (IValueConverter)FindResource(rzyoila2.vysdv5xf("", 18762))));
        grid.Children.Add(senderLabel);

        var subjectLabel = new Label
        {
            Margin = new Thickness(9d, 4d, 0d, 0d),
            FontFamily = rzyoila2.vysdv5xf("БийУЅваТлжХ", 1111),
            FontSize = 14d,
        };
        Grid.SetRow(subjectLabel, 1);
        Grid.SetColumn(subjectLabel, 1);
        Grid.SetColumnSpan(subjectLabel, 2);
        subjectLabel.SetBinding(Element.AutomationIdProperty, new Binding(rzyoila2.vysdv5xf("", 15476)));
        subjectLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 23107)));
        subjectLabel.TextColor = (Color)FindResource(rzyoila2.vysdv5xf("⢮⢟⢂⢎⣚⢛⢔⢞⣚⢳⢙⢕⢔⣕⢸⢖⢛⢙⢑⣚⢲⢓⢝⢒⣚⢿⢗⢊⢒⢛⢉⢓⢉", 10490));
        grid.Children.Add(subjectLabel);

        var previewLabel = new Label
        {
            LineBreakMode = LineBreakMode.TailTruncation,
            Margin = new Thickness(9d, 0d, 16d, 14d),
            FontSize = 12d,
        };
        Grid.SetRow(previewLabel, 2);
        Grid.SetColumn(previewLabel, 1);
        Grid.SetColumnSpan(previewLabel, 2);
        previewLabel.SetBinding(Element.AutomationIdProperty, new Binding(rzyoila2.vysdv5xf("", 60991)));
        previewLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 38059)));
        previewLabel.TextColor = (Color)FindResource(rzyoila2.vysdv5xf("", 27363));
        grid.Children.Add(previewLabel);

        var dateStack = new HorizontalStackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(8d, 14d, 12d, 0d),
            Spacing = 0d,
        };
        Grid.SetRow(dateStack, 0);
        Grid.SetColumn(dateStack, 2);

        var dateLabel = new Label
        {
            VerticalTextAlignment = TextAlignment.Center,
            FontSize = 12d,
        };
        dateLabel.SetBinding(Element.AutomationIdProperty, new Binding(rzyoila2.vysdv5xf("⽜⽭⽺⽾⽫⽺⽻⽐⽱⽞⽪⽫⽰⽲⽾⽫⽶⽰⽱⽖⽻", 12063)));
        dateLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 98),
            converter: (IValueConverter)FindResource(rzyoila2.vysdv5xf("⺪⺂⺔⺔⺆⺀⺂⺔⺣⺆⺓⺂⺳⺎⺊⺂⺡⺈⺕⺊⺆⺓⺤⺈⺉⺑⺂⺕⺓⺂⺕", 12007))));
        dateLabel.TextColor = (Color)FindResource(rzyoila2.vysdv5xf("", 27363));
        dateStack.Children.Add(dateLabel);

        var arrowImage = new AutomationImage
        {
            Margin = new Thickness(4d, 0d),
            Aspect = Aspect.AspectFit,
            BackgroundColor = Colors.Transparent,
            HeightRequest = 12d,
            HorizontalOptions = LayoutOptions.End,
        };
        arrowImage.SetBinding(Element.AutomationIdProperty, new Binding(rzyoila2.vysdv5xf("", 21594)));
        // Unlike the other bindings, this one reads from a named element of the page rather than
        // the row's BindingContext. Every row's arrow therefore follows the same page-level value
        // through the converter.
        arrowImage.SetBinding(VisualElement.RotationYProperty, new Binding(rzyoila2.vysdv5xf("", 53562),
            converter: (IValueConverter)FindResource(rzyoila2.vysdv5xf("┥━┍┋┉┾┃┘┍┘┅┃│┯┃│┚┉┞┘┉┞", 9580)),
            source: FindByName(rzyoila2.vysdv5xf("", 47148))));
        arrowImage.Source = ImageSource.FromFile(rzyoila2.vysdv5xf("", 52468));
        arrowImage.Opacity = 0.8;
        dateStack.Children.Add(arrowImage);
        grid.Children.Add(dateStack);

        var divider = new BoxView
        {
            Margin = new Thickness(24d, 0d, 0d, 1d),
            HorizontalOptions = LayoutOptions.Fill,
            HeightRequest = 1d,
        };
        // The framework's visibility converter turns the string into a boolean before it is set,
        // so the divider's visibility is fixed when the row is built and is not bound.
        divider.SetValue(VisualElement.IsVisibleProperty,
            new VisualElement.VisibilityConverter().ConvertFromInvariantString(rzyoila2.vysdv5xf("", 14428)));
        Grid.SetRow(divider, 3);
        Grid.SetColumn(divider, 0);
        Grid.SetColumnSpan(divider, 3);
        divider.BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("شؖ؍؉\u0605ؖ؝لت\u0601ؑؐؖ\u0605؈ًؗش\u0605؈\u0601لأؖ\u0605؝", 1636));
        grid.Children.Add(divider);

        return grid;
    }

    /// <summary>
    /// Searches the page's Resources first, then the current application's; the null-conditional
    /// lets a missing Application.Current fall through. If neither holds the key it throws
    /// KeyNotFoundException, and the callers' casts throw if the value has a different type.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value) == true)
        {
            return value;
        }

        throw new KeyNotFoundException(key);
    }
}
