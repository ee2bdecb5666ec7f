/*
 * Builds the symptom-marking progress page entirely in code: a title, a header row with an image,
 * a label and a command button, then description and hint text, and a progress row whose bar and
 * caption bind to view-model properties. Styles, colors and brushes come from FindResource, and
 * text comes from Translate. The content stack sits in a scroll view nested inside two grids.
 */
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using MLS = Pelvitix.PellaRel.Application.Core.Localization.TranslateExtension;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
    public partial class SymptomMarkingProgressView : Microsoft.Maui.Controls.ContentPage
    {
        private SymptomMarkingProgressView SymptomMarking;
        private Grid RootGrid;
        private Grid HomePageBgGround;
        private Label ProgressBarText;

        public SymptomMarkingProgressView()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SymptomMarking = this;
            AutomationId = "";

            var titleLabel = new Label
            {
                BackgroundColor = (Color)FindResource(""),
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16d),
                AutomationId = "",
            };
            titleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
            titleLabel.SetBinding(Label.TextProperty, new Binding { Source = Translate("") });
            titleLabel.Padding = new OnPlatform<Thickness>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "" }, Value = "\u2AF1\u2AF6" },
                    new On { Platform = new List<string> { "" }, Value = "" },
                },
            };

            var divider = new Border
            {
                Style = (Style)FindResource(""),
            };

            var headerGrid = new Grid
            {
                Margin = new Thickness(0d, 0d, 0d, 0d),
                Padding = new Thickness(16d, 18d),
                BackgroundColor = (Color)FindResource(""),
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                },
            };

            var headerImage = new Image
            {
                AutomationId = "",
                HeightRequest = 35d,
                HorizontalOptions = LayoutOptions.Fill,
                Source = ImageSource.FromFile(""),
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 35d,
            };
            headerGrid.Add(headerImage, 0, 0);

            var headerLabel = new Label
            {
                Margin = new Thickness(16d, 0d),
                AutomationId = "",
                FontSize = 15d,
                HorizontalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.NoWrap,
            };
            headerLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
            headerLabel.Text = (string)Translate("");
            headerLabel.VerticalOptions = LayoutOptions.Center;
            headerLabel.VerticalTextAlignment = TextAlignment.Justify;
            headerGrid.Add(headerLabel, 1, 0);

            var headerButton = new ImageButton
            {
                Margin = new Thickness(0d, 16d),
                AutomationId = "",
                BackgroundColor = Colors.Transparent,
            };
            headerButton.SetBinding(ImageButton.CommandProperty, new Binding { Path = nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingProgressViewModel.OpenEmergencyStatementCommand) });
            headerButton.Source = ImageSource.FromFile("");
            headerButton.VerticalOptions = LayoutOptions.Center;
            headerGrid.Add(headerButton, 2, 0);

            var headerSpacer = new BoxView
            {
                HeightRequest = 24d,
            };

            var descriptionLabel = new Label
            {
                Margin = new Thickness(16d, 0d),
                AutomationId = "",
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap,
            };
            descriptionLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
            descriptionLabel.Text = (string)Translate("");
            descriptionLabel.VerticalOptions = LayoutOptions.Start;

            var descriptionSpacer = new BoxView
            {
                HeightRequest = 24d,
            };

            var hintLabel = new Label
            {
                Margin = new Thickness(16d, 0d, 16d, 0d),
                AutomationId = "",
                HorizontalOptions = LayoutOptions.Start,
            };
            hintLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
            hintLabel.Text = (string)Translate("");
            hintLabel.VerticalOptions = LayoutOptions.Start;
            hintLabel.Opacity = 0.7;
            hintLabel.Margin = new OnPlatform<Thickness>
            {
                Platforms =
                {
                    new On { Platform = new List<string> { "" }, Value = "\uE028\uE02F\uE035\uE029" },
                    new On { Platform = new List<string> { "" }, Value = "" },
                },
            };

            var progressGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto),
                },
                ColumnSpacing = 0d,
                Margin = new Thickness(35d, 32d),
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto),
                },
                HorizontalOptions = LayoutOptions.Fill,
            };

            var startDot = new Ellipse
            {
                HeightRequest = 13d,
                WidthRequest = 13d,
                Fill = (Brush)FindResource(""),
            };
            progressGrid.Add(startDot, 0, 0);

            var progressBar = new CustomProgressBarView();
            progressBar.SetBinding(CustomProgressBarView.ProgressProperty, new Binding { Path = nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingProgressViewModel.ProgressValue) });
            progressBar.AutomationId = "";
            progressBar.Margin = new Thickness(8d, 0d);
            progressGrid.Add(progressBar, 1, 0);

            var endDot = new Ellipse
            {
                HeightRequest = 13d,
                WidthRequest = 13d,
                Fill = new SolidColorBrush(new Color(0f, 0.5568628f, 1f, 1f)),
            };
            progressGrid.Add(endDot, 2, 0);

            ProgressBarText = new Label();
            ProgressBarText.SetBinding(Label.TextProperty, new Binding { Path = "ProgressBarText" });
            Grid.SetColumnSpan(ProgressBarText, 3);
            ProgressBarText.Margin = new Thickness(0d, 3d, 0d, 0d);
            ProgressBarText.FontSize = 13d;
            ProgressBarText.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
            ProgressBarText.AutomationId = "";
            progressGrid.Add(ProgressBarText, 0, 1);

            var contentStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Fill,
            };
            contentStack.Add(titleLabel);
            contentStack.Add(divider);
            contentStack.Add(headerGrid);
            contentStack.Add(headerSpacer);
            contentStack.Add(descriptionLabel);
            contentStack.Add(descriptionSpacer);
            contentStack.Add(hintLabel);
            contentStack.Add(progressGrid);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Content = contentStack,
            };

            HomePageBgGround = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };
            HomePageBgGround.Add(scrollView);

            RootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };
            RootGrid.Add(HomePageBgGround);

            Content = RootGrid;
        }

        /// <summary>
        /// Each styled label gets a binding of this same shape, and only the converter parameter
        /// differs per call.
        /// </summary>
        private Binding CreateStyleBinding(string parameter)
        {
            return new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = parameter,
            };
        }

        /// <summary>
        /// Page resources take precedence over application resources for the same key, and null is
        /// returned when neither holds it.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            var application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }

        private static object Translate(string key)
        {
            // Calls the translation extension's ProvideValue directly, passing no service
            // provider.
            return ((IMarkupExtension)new MLS { Text = key }).ProvideValue(null);
        }
    }
}
