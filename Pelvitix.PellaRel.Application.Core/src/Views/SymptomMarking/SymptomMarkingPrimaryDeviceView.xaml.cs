/*
 * Builds this page's layout in code: a navigation bar with a back button above a scrollable column
 * holding a title and several translated text labels, all placed in a root grid that becomes the
 * page content. Text comes from a translation helper, and label styles come from bindings run
 * through a converter looked up as a resource.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using MauiApplication = Microsoft.Maui.Controls.Application;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
    [ExcludeFromCodeCoverage]
    public partial class SymptomMarkingPrimaryDeviceView : ContentPage
    {
        private Grid RootGrid;

        private VerticalStackLayout ScreenTitle;

        /// <summary>
        /// The page resource dictionary is assigned first because every later resource lookup
        /// searches it before the application's resources.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "", new BackButtonImageConverter() }
            };

            var navigationButton = new NavigationBarButton
            {
                BackgroundColor = (Color)FindResource(""),
                BackTextColor = (Color)FindResource(""),
                NavigationText = (string)Translate("")
            };
            navigationButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
            navigationButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding { Path = "" });
            navigationButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);

            var navigationBar = new Grid
            {
                Style = (Style)FindResource("")
            };
            navigationBar.Children.Add(navigationButton);

            var titleLabel = new Label
            {
                AutomationId = ""
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(Binding.SelfPath, source: Translate("")));
            titleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));

            ScreenTitle = new VerticalStackLayout
            {
                AutomationId = "",
                Spacing = 0d,
                BackgroundColor = (Color)FindResource(""),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16d)
            };
            ScreenTitle.Children.Add(titleLabel);

            var content = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0d
            };
            content.Children.Add(ScreenTitle);
            content.Children.Add(new Border
            {
                Style = (Style)FindResource("")
            });
            content.Children.Add(CreateTextLabel("", "", new Thickness(16d, 24d, 16d, 0d)));
            content.Children.Add(CreateTextLabel("", "", new Thickness(16d, 32d, 16d, 0d)));

            var firstNoteLabel = CreateTextLabel("", "", new Thickness(16d, 0d, 16d, 0d));
            firstNoteLabel.TextColor = (Color)FindResource("");
            content.Children.Add(firstNoteLabel);

            content.Children.Add(CreateTextLabel("", "", new Thickness(16d, 32d, 16d, 0d)));

            var secondNoteLabel = CreateTextLabel("", "", new Thickness(16d, 0d, 16d, 0d));
            secondNoteLabel.TextColor = (Color)FindResource("");
            content.Children.Add(secondNoteLabel);

            content.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Fill
            });

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Content = content
            };

            var pageLayout = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0d
            };
            pageLayout.Children.Add(navigationBar);
            pageLayout.Children.Add(scrollView);

            RootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            RootGrid.Children.Add(pageLayout);

            Content = RootGrid;
        }

        /// <summary>
        /// The key is used both as the automation ID and as the translation key. The text is set
        /// once here, while the style stays bound.
        /// </summary>
        private Label CreateTextLabel(string key, string styleParameter, Thickness margin)
        {
            var label = new Label
            {
                AutomationId = key,
                Text = (string)Translate(key),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = margin
            };
            label.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(styleParameter));
            return label;
        }

        /// <summary>
        /// The converter is looked up each time this is called, and the parameter is passed to it
        /// along with the bound value.
        /// </summary>
        private Binding CreateStyleBinding(string converterParameter)
        {
            return new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = converterParameter
            };
        }

        /// <summary>
        /// If neither the page nor the application holds the key, this throws rather than returning
        /// null, so a missing resource stops the page from being built.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (MauiApplication.Current?.Resources != null && MauiApplication.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            throw new KeyNotFoundException($"Resource '{key}' not found.");
        }

        /// <summary>
        /// The extension is called with no service provider, and its result is returned uncast for
        /// each caller to cast or bind.
        /// </summary>
        private static object Translate(string key)
        {
            return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
