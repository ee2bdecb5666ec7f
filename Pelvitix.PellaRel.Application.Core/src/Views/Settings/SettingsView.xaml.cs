/*
 * Builds the settings page and, in code, the template for each row of its settings list. The
 * constructor loads the page layout, then gives the list a template whose factory makes a new set
 * of controls for each row. Each row is a fixed-height grid: a title, an optional detail line and
 * an icon on the right, with a thin separator line under them. Tapping a row runs a command on the
 * page's view model and passes that row's item. Styles, converters and colours come from
 * FindResource, which checks the page's resources before the application's.
 */
using System.Collections.Generic;
using CommunityToolkit.Maui.Behaviors;
using Pelvitix.PellaRel.Application.Core.ViewModels.Settings;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.Settings;

public partial class SettingsView : ContentPage
{
    public SettingsView()
    {
        // This must run before the next line, because it creates SettingsList; without it the list
        // would still be null.
        InitializeComponent();
        SettingsList.ItemTemplate = new DataTemplate(LoadSettingsItemTemplate);
    }

    private object LoadSettingsItemTemplate()
    {
        // The star row holds the content and the 1-unit row holds the separator; RowSpacing 0
        // keeps the separator directly under the content.
        var itemPanel = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(new GridLength(1d))
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star)
            },
            HeightRequest = 75d,
            RowSpacing = 0d
        };

        var tapGesture = new TapGestureRecognizer();
        // The binding's source is the page, so the path reaches the page's view model rather than
        // the row's item, which is what the row's own bindings see.
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + nameof(SettingsViewModel.VitalsNavigationCommand), source: this));
        // The path "." passes the whole row item as the command parameter.
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        itemPanel.GestureRecognizers.Add(tapGesture);

        var contentGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)
            },
            RowSpacing = 0d,
            Padding = new Thickness(16d, 0d),
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(contentGrid, 0);
        Grid.SetColumn(contentGrid, 0);

        var titleLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(titleLabel, 0);
        Grid.SetColumn(titleLabel, 0);
        // Bindings with no source resolve against the row's item, so every item must expose these
        // properties.
        titleLabel.SetBinding(Element.AutomationIdProperty, new Binding(nameof(SettingsViewModel.SettingsOptionsInfo.SettingsTextAutomationId)));
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(SettingsViewModel.SettingsOptionsInfo.Text)));
        // With the page as source and path ".", the converter gets the page, not the item; if the
        // lookup finds no IValueConverter, `as` gives null and no converter is used.
        titleLabel.SetBinding(VisualElement.StyleProperty,
            new Binding(".", converter: FindResource("") as IValueConverter, converterParameter: "", source: this));
        AutomationProperties.SetIsInAccessibleTree(titleLabel, true);
        contentGrid.Children.Add(titleLabel);

        var detailLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(detailLabel, 1);
        Grid.SetColumn(detailLabel, 0);
        detailLabel.SetBinding(Element.AutomationIdProperty, new Binding(nameof(SettingsViewModel.SettingsOptionsInfo.SettingsSubTextAutomationId)));
        detailLabel.SetBinding(Label.TextProperty, new Binding(nameof(SettingsViewModel.SettingsOptionsInfo.SubText)));
        detailLabel.SetBinding(VisualElement.StyleProperty,
            new Binding(".", converter: FindResource("") as IValueConverter, converterParameter: "", source: this));
        // When IsSubTextVisible is false, the label is hidden and its Auto row takes no space, so
        // the centred content grid leaves the title alone in the middle.
        detailLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(SettingsViewModel.SettingsOptionsInfo.IsSubTextVisible)));
        AutomationProperties.SetIsInAccessibleTree(detailLabel, true);
        contentGrid.Children.Add(detailLabel);

        var iconImage = new Image
        {
            BackgroundColor = Colors.Transparent,
            AutomationId = "",
            HeightRequest = 24d,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(iconImage, 0);
        Grid.SetColumn(iconImage, 1);
        // The icon spans both text rows in the Auto column at the right.
        Grid.SetRowSpan(iconImage, 2);
        iconImage.SetBinding(Image.SourceProperty,
            new Binding(".", converter: FindResource("") as IValueConverter, source: this));
        AutomationProperties.SetIsInAccessibleTree(iconImage, true);

        var iconAspect = new OnPlatform<Aspect>();
        iconAspect.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
        iconAspect.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
        iconImage.Aspect = iconAspect;

        var iconTint = new IconTintColorBehavior
        {
            TintColor = FindResource("") as Color
        };
        iconImage.Behaviors.Add(iconTint);
        contentGrid.Children.Add(iconImage);

        itemPanel.Children.Add(contentGrid);

        var separator = new BoxView
        {
            BackgroundColor = FindResource("") as Color,
            HeightRequest = 1d,
            HorizontalOptions = LayoutOptions.Fill
        };
        Grid.SetRow(separator, 1);
        Grid.SetColumn(separator, 0);
        itemPanel.Children.Add(separator);

        return new ViewCell
        {
            View = itemPanel
        };
    }

    /// <summary>
    /// Returns the page's value if it has the key; otherwise returns the application's value, or
    /// null if neither has it.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var pageValue))
        {
            return pageValue;
        }

        object appValue = null;
        // If there is no current application, the `?.` skips the lookup and appValue stays null.
        Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out appValue);
        return appValue;
    }
}
