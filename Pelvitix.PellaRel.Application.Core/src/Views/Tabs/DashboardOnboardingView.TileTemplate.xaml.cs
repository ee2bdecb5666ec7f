/*
 * Builds in code a list cell whose view is a grid with two DashboardTile controls side by side,
 * divided by a thin vertical line and underlined by a horizontal line. Both tiles take the cell's
 * whole item as their BindingContext, so each shows the same item. The bottom line's visibility
 * follows the item's IsSeparatorVisible. Both lines read the "Gray400" color from
 * Application.Current.Resources, so that resource must exist when the cell is created.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs;

public partial class DashboardOnboardingView : ContentPage
{
    private object LoadDataTemplate()
    {
        var viewCell = new ViewCell();
        // A name scope on the cell lets "viewCell" be looked up by name inside this cell.
        var nameScope = new NameScope();
        NameScope.SetNameScope(viewCell, nameScope);
        ((INameScope)nameScope).RegisterName("viewCell", viewCell);
        if (viewCell.StyleId == null)
        {
            viewCell.StyleId = "viewCell";
        }

        var grid = new Grid
        {
            ColumnSpacing = 0,
            HorizontalOptions = LayoutOptions.Fill,
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.Fill
        };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        // The middle column is 3 wide: the 1-wide vertical line plus its 1-unit margin on each
        // side (1 + 1 + 1).
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
        // This Auto row takes its height from the 1-high horizontal line, so it collapses when
        // that line is hidden.
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var leftTile = new DashboardTile();
        Grid.SetRow(leftTile, 0);
        Grid.SetColumn(leftTile, 0);
        leftTile.Margin = new Thickness(16, 0, 0, 0);
        leftTile.SetBinding(BindableObject.BindingContextProperty, new Binding("."));
        grid.Children.Add(leftTile);

        var rightTile = new DashboardTile();
        Grid.SetRow(rightTile, 0);
        Grid.SetColumn(rightTile, 2);
        rightTile.Margin = new Thickness(16, 0, 0, 0);
        rightTile.SetBinding(BindableObject.BindingContextProperty, new Binding("."));
        grid.Children.Add(rightTile);

        var verticalSeparator = new BoxView();
        Grid.SetRow(verticalSeparator, 0);
        // Spanning both rows carries the vertical line down through the separator row.
        Grid.SetRowSpan(verticalSeparator, 2);
        Grid.SetColumn(verticalSeparator, 1);
        verticalSeparator.Margin = new Thickness(1, 0);
        // The cast throws if the resource is missing or is not a Color.
        verticalSeparator.BackgroundColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Gray400"];
        verticalSeparator.HorizontalOptions = LayoutOptions.Center;
        verticalSeparator.VerticalOptions = LayoutOptions.Fill;
        verticalSeparator.WidthRequest = 1;
        grid.Children.Add(verticalSeparator);

        var horizontalSeparator = new BoxView();
        Grid.SetRow(horizontalSeparator, 1);
        Grid.SetColumn(horizontalSeparator, 0);
        // The line spans all three columns, running under both tiles and the gap between them.
        Grid.SetColumnSpan(horizontalSeparator, 3);
        horizontalSeparator.BackgroundColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Gray400"];
        horizontalSeparator.HeightRequest = 1;
        horizontalSeparator.HorizontalOptions = LayoutOptions.Fill;
        horizontalSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSeparatorVisible"));
        horizontalSeparator.VerticalOptions = LayoutOptions.Start;
        grid.Children.Add(horizontalSeparator);

        viewCell.View = grid;
        return viewCell;
    }
}
