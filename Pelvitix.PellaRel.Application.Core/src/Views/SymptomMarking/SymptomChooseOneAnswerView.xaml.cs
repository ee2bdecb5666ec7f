/*
 * Builds the page in code: a navigation row above a list whose header shows the question and info
 * row and whose footer holds two command buttons, with an overlay stacked on top.
 */
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
    public partial class SymptomChooseOneAnswerView : ContentPage
    {
        private void InitializeComponent()
        {
            SymptomRecording = this;

            var backButton = new NavigationBarButton
            {
                BackTextColor = (Color)FindResource(""),
                NavigationText = (string)Translate("")
            };
            backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
            backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
            backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding { Path = "" });

            HomePanelStackLayout = new Grid
            {
                Style = (Style)FindResource("")
            };
            HomePanelStackLayout.Children.Add(backButton);

            var questionLabel = new Label
            {
                BackgroundColor = (Color)FindResource(""),
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16),
                AutomationId = ""
            };
            questionLabel.SetBinding(VisualElement.StyleProperty, new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = ""
            });
            questionLabel.SetBinding(Label.TextProperty, new Binding(Binding.SelfPath, source: Translate("")));

            var dividerGrid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0),
                HeightRequest = 10
            };
            dividerGrid.Children.Add(new Border
            {
                Style = (Style)FindResource("")
            });

            var infoGrid = new Grid
            {
                Padding = new Thickness(16, 18),
                BackgroundColor = (Color)FindResource(""),
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Fill
            };
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var infoImage = new Image
            {
                AutomationId = "",
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Fill,
                Source = ImageSource.FromFile(""),
                VerticalOptions = LayoutOptions.Fill,
                WidthRequest = 35
            };
            Grid.SetRow(infoImage, 0);
            Grid.SetColumn(infoImage, 0);
            infoGrid.Children.Add(infoImage);

            var infoLabelMargin = new OnPlatform<Thickness>();
            infoLabelMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            infoLabelMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "쥄쥆쥚쥆" });

            var infoLabel = new Label
            {
                AutomationId = "",
                FontSize = 15,
                HorizontalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Text = (string)Translate(""),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = infoLabelMargin
            };
            infoLabel.SetBinding(VisualElement.StyleProperty, new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = ""
            });
            Grid.SetRow(infoLabel, 0);
            Grid.SetColumn(infoLabel, 1);
            infoGrid.Children.Add(infoLabel);

            var infoButton = new ImageButton
            {
                Margin = new Thickness(3.5, 0, 0, 0),
                WidthRequest = 20,
                HeightRequest = 20,
                AutomationId = "",
                BackgroundColor = Colors.Transparent,
                Source = ImageSource.FromFile(""),
                VerticalOptions = LayoutOptions.Center
            };
            infoButton.SetBinding(ImageButton.CommandProperty, new Binding { Path = "" });
            Grid.SetRow(infoButton, 0);
            Grid.SetColumn(infoButton, 2);
            infoGrid.Children.Add(infoButton);

            var titleLabel = new Label
            {
                AutomationId = "",
                FontAttributes = FontAttributes.Bold,
                Style = (Style)FindResource("")
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding { Path = "" });

            var subtitleLabel = new Label
            {
                AutomationId = ""
            };
            subtitleLabel.SetBinding(VisualElement.StyleProperty, new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = ""
            });
            subtitleLabel.SetBinding(Label.TextProperty, new Binding { Path = "" });

            var questionStack = new VerticalStackLayout
            {
                Margin = new Thickness(16, 20, 16, 11),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.End
            };
            questionStack.Children.Add(titleLabel);
            questionStack.Children.Add(subtitleLabel);

            var headerStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill
            };
            headerStack.Children.Add(questionLabel);
            headerStack.Children.Add(dividerGrid);
            headerStack.Children.Add(infoGrid);
            headerStack.Children.Add(questionStack);

            var primaryButton = new Button
            {
                Margin = new Thickness(16, 30, 16, 0),
                AutomationId = "",
                HorizontalOptions = LayoutOptions.Fill
            };
            primaryButton.SetBinding(Button.CommandProperty, new Binding { Path = "" });
            primaryButton.SetBinding(VisualElement.StyleProperty, new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = ""
            });
            primaryButton.SetBinding(Button.TextProperty, new Binding(
                Binding.SelfPath,
                converter: (IValueConverter)FindResource(""),
                source: Translate("")));

            var secondaryButtonMargin = new OnPlatform<Thickness>();
            secondaryButtonMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            secondaryButtonMargin.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });

            var secondaryButton = new Button
            {
                AutomationId = "",
                HorizontalOptions = LayoutOptions.Fill,
                Text = (string)Translate(""),
                Margin = secondaryButtonMargin
            };
            secondaryButton.SetBinding(Button.CommandProperty, new Binding { Path = "" });
            secondaryButton.SetBinding(VisualElement.StyleProperty, new Binding
            {
                Path = "",
                Converter = (IValueConverter)FindResource(""),
                ConverterParameter = ""
            });

            var footerStack = new VerticalStackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.End
            };
            footerStack.Children.Add(primaryButton);
            footerStack.Children.Add(secondaryButton);

            ListView = new EducationListView
            {
                FlowDirection = Device.FlowDirection,
                HasUnevenRows = true,
                HorizontalOptions = LayoutOptions.Fill,
                IsEnabled = true,
                SelectionMode = ListViewSelectionMode.None,
                SeparatorColor = (Color)FindResource(""),
                SeparatorVisibility = SeparatorVisibility.Default,
                VerticalOptions = LayoutOptions.Fill,
                Header = headerStack,
                Footer = footerStack,
                ItemTemplate = new DataTemplate(new AnswerItemTemplate { root = this }.LoadDataTemplate)
            };
            Grid.SetRow(ListView, 1);
            AutomationProperties.SetIsInAccessibleTree(ListView, false);
            ListView.SetBinding(EducationListView.IsDetailsOfQuestionVisibleProperty, new Binding { Path = "ṵṏṰṕṏṈṾṓṄṯṕṆṙṿṔṝṒṛṙṘ" });
            ListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, new Binding { Path = "䷎䷤䷰䷭䷩䷲䷰䷐䷼䷯䷶䷴䷳䷺䷌䷨䷸䷮䷩䷴䷲䷳䷉䷤䷭䷸䶯䷜䷳䷮䷪䷸䷯䷮" });

            AddSymptomDetailLayout = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.Fill
            };
            AddSymptomDetailLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            AddSymptomDetailLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            AddSymptomDetailLayout.Children.Add(HomePanelStackLayout);
            AddSymptomDetailLayout.Children.Add(ListView);

            var overlayPadding = new OnPlatform<Thickness>();
            overlayPadding.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });
            overlayPadding.Platforms.Add(new On { Platform = new List<string> { "" }, Value = "" });

            var overlayLayout = new AbsoluteLayout
            {
                ClassId = "",
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Padding = overlayPadding
            };
            overlayLayout.SetValue(VisualElement.IsVisibleProperty, new VisualElement.VisibilityConverter().ConvertFromInvariantString(""));

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            contentGrid.Children.Add(AddSymptomDetailLayout);
            contentGrid.Children.Add(overlayLayout);

            RootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            RootGrid.Children.Add(contentGrid);

            Content = RootGrid;
        }

        private object FindResource(string key)
        {
            // Page resources take precedence; only keys missing here fall back to the application
            // resources.
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Microsoft.Maui.Controls.Application.Current.Resources[key];
        }

        private static object Translate(string key)
        {
            // Evaluates the translation extension directly, passing no service provider.
            return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
