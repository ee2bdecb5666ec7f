/*
 * Builds the weight manual entry page in code: a back-button bar above a scrolling grid holding a
 * header, the entry area, a separator and a footer. Two pickers bind to the view model's
 * whole-number and decimal weight lists and selections, and the back, save and cancel controls
 * bind to its commands.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals;

using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Effects;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

/// <summary>
/// Weight manual entry view.
/// </summary>
public partial class WeightManualEntryView : ContentPage
{
    private Grid RootGrid;

    private void InitializeComponent()
    {
        RootGrid = new Grid();
        var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName("RootGrid", RootGrid);
        RootGrid.StyleId ??= "RootGrid";

        AutomationId = "";
        RootGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
        RootGrid.VerticalOptions = LayoutOptions.FillAndExpand;
        RootGrid.BackgroundColor = (Color)Resource("");

        var pageGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = 0d,
        };
        pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

        var navigationGrid = new Grid
        {
            AutomationId = "",
            Style = (Style)Resource(""),
            Margin = new Thickness(0d, 10d, 0d, 0d),
        };

        var backButton = new NavigationBarButton
        {
            BackgroundColor = (Color)Resource(""),
            BackTextColor = (Color)Resource(""),
            NavigationText = Translate(""),
        };
        backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
        backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(nameof(WeightManualEntryViewModel.BackButtonCommand)));
        backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
        navigationGrid.Children.Add(backButton);
        pageGrid.Children.Add(navigationGrid);

        var scrollView = new ScrollView();
        Grid.SetRow(scrollView, 1);
        scrollView.HorizontalOptions = LayoutOptions.FillAndExpand;
        scrollView.VerticalOptions = LayoutOptions.FillAndExpand;

        var contentGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            RowSpacing = -1d,
            Margin = new Thickness(0d, -5d, 0d, 0d),
        };
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

        // Header
        var headerStack = new StackLayout { BackgroundColor = (Color)Resource("") };
        Grid.SetRow(headerStack, 0);
        headerStack.Margin = new Thickness(20d, 35d, 20d, 0d);
        headerStack.Spacing = 0d;

        var headerLabel = new Label
        {
            AutomationId = "",
            Text = Translate(""),
        };
        headerLabel.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        headerLabel.Effects.Add(new HandleLabelPaddingEffect());
        headerStack.Children.Add(headerLabel);
        contentGrid.Children.Add(headerStack);

        // Separator
        var separatorGrid = new Grid { RowSpacing = 0d };
        Grid.SetRow(separatorGrid, 2);
        separatorGrid.Margin = new Thickness(0d, 19d, 0d, 0d);
        separatorGrid.HeightRequest = 10d;
        separatorGrid.Padding = new Thickness(0d);
        separatorGrid.BackgroundColor = (Color)Resource("شؖ؍؉\u0605ؖ؝لت\u0601ؑؐؖ\u0605؈ًؗش\u0605؈\u0601لأؖ\u0605؝");

        var separatorBorder = new Border { Style = (Style)Resource("") };
        separatorGrid.Children.Add(separatorBorder);
        contentGrid.Children.Add(separatorGrid);

        // Footer
        var footerStack = new StackLayout();
        Grid.SetRow(footerStack, 3);
        footerStack.Spacing = 0d;
        footerStack.Padding = new Thickness(0d, 10d, 0d, 14d);
        footerStack.BackgroundColor = (Color)Resource("شؖ؍؉\u0605ؖ؝لت\u0601ؑؐؖ\u0605؈ًؗش\u0605؈\u0601لأؖ\u0605؝");

        var footerLabel = new Label { AutomationId = "➄➁➔➅➿➔➉➍➅" };
        footerLabel.SetBinding(Label.TextProperty, new Binding(Binding.SelfPath, source: Translate("")));
        footerLabel.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        footerLabel.FlowDirection = ParseFlowDirection("");
        footerLabel.VerticalOptions = LayoutOptions.Center;
        footerLabel.HorizontalOptions = LayoutOptions.Center;
        footerLabel.VerticalTextAlignment = TextAlignment.Justify;
        footerStack.Children.Add(footerLabel);
        contentGrid.Children.Add(footerStack);

        // Entry
        var entryStack = new StackLayout();
        Grid.SetRow(entryStack, 1);
        entryStack.VerticalOptions = LayoutOptions.FillAndExpand;
        entryStack.Spacing = 0d;
        entryStack.Padding = new Thickness(0d);

        var titleLabel = new Label
        {
            AutomationId = "㋽㋪㋬㋠㋽㋫㋐㋸㋪㋦㋨㋧㋻㋐㋺㋼㋦㋡㋨㋐㋿㋪㋽㋦㋿㋧㋪㋽㋮㋣㋼",
            Text = Translate("㋽㋪㋬㋠㋽㋫㋐㋸㋪㋦㋨㋧㋻㋐㋺㋼㋦㋡㋨㋐㋿㋪㋽㋦㋿㋧㋪㋽㋮㋣㋼"),
        };
        titleLabel.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        titleLabel.Margin = new Thickness(16d, 14d, 16d, 0d);
        titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
        titleLabel.HorizontalTextAlignment = TextAlignment.End;
        entryStack.Children.Add(titleLabel);

        var valueLabel = new Label { AutomationId = "" };
        valueLabel.SetBinding(
            Label.TextProperty,
            new Binding(Binding.SelfPath, source: Translate(""), converter: (IValueConverter)Resource("")));
        valueLabel.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        valueLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
        valueLabel.HorizontalTextAlignment = TextAlignment.Center;
        valueLabel.Margin = new Thickness(0d, 41d, 0d, 0d);
        entryStack.Children.Add(valueLabel);

        var pickerGrid = new Grid
        {
            Margin = new Thickness(0d, 40d, 0d, 0d),
            ColumnSpacing = 18d,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            FlowDirection = ParseFlowDirection(""),
        };
        pickerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        pickerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        pickerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        var firstPickerStack = new StackLayout();
        Grid.SetColumn(firstPickerStack, 0);
        firstPickerStack.IsClippedToBounds = true;
        var firstPicker = CreatePicker("", nameof(WeightManualEntryViewModel.WeightWholeNumbers), nameof(WeightManualEntryViewModel.SelectedWeightWholeNumber));
        firstPickerStack.Children.Add(firstPicker);
        pickerGrid.Children.Add(firstPickerStack);

        var secondPickerStack = new StackLayout();
        Grid.SetColumn(secondPickerStack, 1);
        secondPickerStack.IsClippedToBounds = true;
        var secondPicker = CreatePicker("", nameof(WeightManualEntryViewModel.WeightDecimals), nameof(WeightManualEntryViewModel.SelectedWeightDecimal));
        secondPickerStack.Children.Add(secondPicker);
        pickerGrid.Children.Add(secondPickerStack);

        entryStack.Children.Add(pickerGrid);

        var unitLabel = new Label();
        unitLabel.SetBinding(Element.AutomationIdProperty, new Binding(Binding.SelfPath, source: Translate("")));
        unitLabel.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        unitLabel.Margin = new Thickness(0d, 16d, 0d, 0d);
        unitLabel.SetBinding(Label.TextProperty, new Binding(nameof(WeightManualEntryViewModel.WeightUnit)));
        unitLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
        unitLabel.HorizontalTextAlignment = TextAlignment.Center;
        entryStack.Children.Add(unitLabel);

        // Buttons
        var buttonStack = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.EndAndExpand,
            Margin = new Thickness(0d, 0d, 0d, 24d),
        };

        var saveButton = new Button
        {
            Margin = new Thickness(20d, 0d, 20d, 0d),
            AutomationId = "",
            Text = Translate(""),
        };
        saveButton.SetBinding(Button.CommandProperty, new Binding(nameof(WeightManualEntryViewModel.SaveCommand)));
        saveButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        saveButton.VerticalOptions = LayoutOptions.EndAndExpand;
        saveButton.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        buttonStack.Children.Add(saveButton);

        var cancelButton = new Button
        {
            AutomationId = "",
            Text = Translate(""),
        };
        cancelButton.SetBinding(Button.CommandProperty, new Binding(nameof(WeightManualEntryViewModel.CancelCommand)));
        cancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        cancelButton.VerticalOptions = LayoutOptions.EndAndExpand;
        cancelButton.SetBinding(VisualElement.StyleProperty, StyleBinding(""));
        cancelButton.Effects.Add(new TransparentBackgroundButtonEffect());
        var cancelButtonMargin = new OnPlatform<Thickness>();
        cancelButtonMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
        cancelButtonMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "ᇰᇲᇮᇲᇮᇰᇲᇮᇳᇴ" });
        cancelButton.Margin = cancelButtonMargin;
        buttonStack.Children.Add(cancelButton);

        entryStack.Children.Add(buttonStack);
        contentGrid.Children.Add(entryStack);

        scrollView.Content = contentGrid;
        pageGrid.Children.Add(scrollView);
        RootGrid.Children.Add(pageGrid);
        Content = RootGrid;
    }

    /// <summary>
    /// Both pickers get the same 132 by 90 size and font size 28; only the automation id and the
    /// two binding paths differ.
    /// </summary>
    private PickerControl CreatePicker(string automationId, string itemsSourcePath, string selectedValuePath)
    {
        var picker = new PickerControl { AutomationId = automationId };
        picker.SetBinding(PickerControl.ItemsSourceProperty, new Binding(itemsSourcePath));
        picker.SetBinding(PickerControl.SelectedValueProperty, new Binding(selectedValuePath));
        picker.HeightRequest = 132d;
        picker.WidthRequest = 90d;
        picker.BackgroundColor = (Color)Resource("");
        picker.TextColor = (Color)Resource("");
        picker.SetBinding(
            PickerControl.FontNameProperty,
            new Binding(Binding.SelfPath, converter: (IValueConverter)Resource(""), converterParameter: "Ⅶ⅏ⅎ⅔ⅳⅅ⅍ⅉ⅂⅏⅌⅄"));
        picker.SetValue(PickerControl.FontSizeProperty, 28d);
        picker.FlowDirection = ParseFlowDirection("");
        return picker;
    }

    private Binding StyleBinding(string converterParameter) =>
        new Binding(Binding.SelfPath, converter: (IValueConverter)Resource(""), converterParameter: converterParameter);

    /// <summary>
    /// Checks the page's own resources first, then the application's; a key found in neither yields
    /// null.
    /// </summary>
    private object Resource(string key) =>
        Resources.TryGetValue(key, out var value)
            ? value
            : global::Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out value) ? value : null;

    /// <summary>
    /// A null result from the extension becomes an empty string, so callers always get a string.
    /// </summary>
    private static string Translate(string key) =>
        (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null) ?? string.Empty;

    /// <summary>
    /// A null or empty value gives MatchParent, so the element follows its parent's direction; any
    /// other text is parsed by the converter.
    /// </summary>
    private static FlowDirection ParseFlowDirection(string value) =>
        string.IsNullOrEmpty(value) ? FlowDirection.MatchParent : (FlowDirection)new FlowDirectionConverter().ConvertFromInvariantString(value);
}
