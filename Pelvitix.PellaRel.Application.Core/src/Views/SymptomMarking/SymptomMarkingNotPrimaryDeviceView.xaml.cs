/*
 * Builds the page's visual tree in code: a header with a back button above a scrolling stack of
 * title, headings, descriptions and two buttons. Text comes from translation keys, button commands
 * bind to the view model, and label and button styles are bound to FontScale through a shared
 * converter.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking
{
    /// <summary>
    /// SymptomMarkingNotPrimaryDevice View.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SymptomMarkingNotPrimaryDeviceView : ContentPage
    {
        private const string FontScalePath = "FontScale";
        private const string StyleConverterKey = "FontScaleStyleConverter";
        private Grid RootGrid;
        private VerticalStackLayout ScreenTitle;

        /// <summary>
        /// Initializes a new instance of the <see cref="SymptomMarkingNotPrimaryDeviceView" /> class.
        /// </summary>
        public SymptomMarkingNotPrimaryDeviceView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets RootGrid and ScreenTitle at the end, as these attributes promise the nullable
        /// analysis.
        /// </summary>
        [MemberNotNull("RootGrid")]
        [MemberNotNull("ScreenTitle")]
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                { "BackArrowConverter", new Pelvitix.PellaRel.Application.Core.Converters.StringCaseConverter() },
                { "BackButtonImageConverter", new Pelvitix.PellaRel.Application.Core.Converters.BackButtonImageConverter() }
            };

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header with the back button.
            var headerGrid = new Grid
            {
                Style = (Style)GetResource("HeaderGridStyle")
            };
            Grid.SetRow(headerGrid, 0);

            var backButton = new NavigationBarButton
            {
                BackgroundColor = (Color)GetResource("HeaderBackgroundColor"),
                BackTextColor = (Color)GetResource("HeaderBackTextColor"),
                NavigationText = (string)Translate("SymptomMarkingNotPrimaryDeviceBack")
            };
            backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "SymptomMarkingNotPrimaryDeviceBack");
            backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingNotPrimaryDeviceViewModel.BackButtonCommand)));
            backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
            headerGrid.Children.Add(backButton);
            contentGrid.Children.Add(headerGrid);

            // Scrollable content.
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(scrollView, 1);

            var contentStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0d
            };

            var screenTitle = new VerticalStackLayout
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceScreenTitle",
                BackgroundColor = (Color)GetResource("HeaderBackgroundColor"),
                Spacing = 0d,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16d)
            };

            var titleLabel = new Label
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceTitle"
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(Binding.SelfPath, source: Translate("SymptomMarkingNotPrimaryDeviceTitle")));
            titleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("TitleLabelStyle"));
            screenTitle.Children.Add(titleLabel);
            contentStack.Children.Add(screenTitle);

            var divider = new Border
            {
                Style = (Style)GetResource("DividerBorderStyle")
            };
            contentStack.Children.Add(divider);

            var headingLabel = new Label
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceHeading",
                Text = (string)Translate("SymptomMarkingNotPrimaryDeviceHeading"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(16d, 24d, 16d, 0d)
            };
            headingLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("HeadingLabelStyle"));
            contentStack.Children.Add(headingLabel);

            var descriptionLabel = new Label
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceDescription",
                Text = (string)Translate("SymptomMarkingNotPrimaryDeviceDescription"),
                TextColor = (Color)GetResource("BodyTextColor"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(16d, 0d, 16d, 0d)
            };
            descriptionLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("BodyLabelStyle"));
            contentStack.Children.Add(descriptionLabel);

            var secondHeadingLabel = new Label
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceSecondHeading",
                Text = (string)Translate("SymptomMarkingNotPrimaryDeviceSecondHeading"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(16d, 32d, 16d, 0d)
            };
            secondHeadingLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("HeadingLabelStyle"));
            contentStack.Children.Add(secondHeadingLabel);

            var secondDescriptionLabel = new Label
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceSecondDescription",
                Text = (string)Translate("SymptomMarkingNotPrimaryDeviceSecondDescription"),
                TextColor = (Color)GetResource("BodyTextColor"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(16d, 0d, 16d, 22d)
            };
            secondDescriptionLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("BodyLabelStyle"));
            contentStack.Children.Add(secondDescriptionLabel);

            // Action buttons.
            var buttonStack = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.End,
                Spacing = 0d
            };

            var primaryButton = new Button
            {
                AutomationId = "SymptomMarkingNotPrimaryDevicePrimaryButton",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(16d, 0d, 16d, 0d)
            };
            primaryButton.SetBinding(Button.TextProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)GetResource("BackArrowConverter"), source: Translate("SymptomMarkingNotPrimaryDevicePrimaryButton")));
            primaryButton.SetBinding(Button.CommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingNotPrimaryDeviceViewModel.ConfirmPrimaryDeviceCommand)));
            primaryButton.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("PrimaryButtonStyle"));
            buttonStack.Children.Add(primaryButton);

            var secondaryButtonMargin = new OnPlatform<Thickness>();
            secondaryButtonMargin.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "16,8,16,8" });
            secondaryButtonMargin.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "16,8,16,16" });

            var secondaryButton = new Button
            {
                AutomationId = "SymptomMarkingNotPrimaryDeviceSecondaryButton",
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            secondaryButton.SetBinding(Button.TextProperty, new Binding(Binding.SelfPath, converter: (IValueConverter)GetResource("BackArrowConverter"), source: Translate("SymptomMarkingNotPrimaryDeviceSecondaryButton")));
            secondaryButton.SetBinding(Button.CommandProperty, new Binding(nameof(global::Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomMarkingNotPrimaryDeviceViewModel.BackButtonCommand)));
            secondaryButton.SetBinding(VisualElement.StyleProperty, CreateStyleBinding("SecondaryButtonStyle"));
            secondaryButton.Margin = (Thickness)secondaryButtonMargin;
            buttonStack.Children.Add(secondaryButton);
            contentStack.Children.Add(buttonStack);

            var bottomSpace = new BoxView
            {
                VerticalOptions = LayoutOptions.Fill
            };
            contentStack.Children.Add(bottomSpace);

            scrollView.Content = contentStack;
            contentGrid.Children.Add(scrollView);
            rootGrid.Children.Add(contentGrid);

            RootGrid = rootGrid;
            ScreenTitle = screenTitle;
            Content = rootGrid;
        }

        private static object Translate(string key)
        {
            return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private Binding CreateStyleBinding(string styleName)
        {
            // Binds to FontScale on the binding context; the converter receives styleName as its
            // parameter.
            return new Binding(FontScalePath, converter: (IValueConverter)GetResource(StyleConverterKey), converterParameter: styleName);
        }

        private object GetResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Falls back to application resources; returns null when neither dictionary has the
            // key or no Application exists.
            Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
