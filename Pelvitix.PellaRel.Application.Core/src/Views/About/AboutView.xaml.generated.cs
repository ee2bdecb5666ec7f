/*
 * Builds the About page's whole element tree in code. It places a back-button header row above a
 * scrolling menu of title, heading, three bound detail labels and three tappable rows split by
 * one-unit separators. Colors, styles and converters come from FindResource, and visible texts
 * from Translate.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using CommunityToolkit.Maui.Behaviors;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.About
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views\\About\\AboutView.xaml")]
    public partial class AboutView : global::Microsoft.Maui.Controls.ContentPage
    {

        /// <summary>
        /// Page resources are assigned before any lookup, so the converter bindings later resolve
        /// from this dictionary. Content is set last, once the tree is complete.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(RootGrid))]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(AboutLayout))]
        [global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(menuStack))]
        private void InitializeComponent()
        {
            var arrowRightImageConverter = new ArrowRightImageConverter();
            var backButtonImageConverter = new BackButtonImageConverter();
            Resources = new ResourceDictionary
            {
                { rzyoila2.vysdv5xf("", 60855), arrowRightImageConverter },
                { rzyoila2.vysdv5xf("", 36633), backButtonImageConverter }
            };
            AutomationId = rzyoila2.vysdv5xf("", 64038);

            var statusBarBehavior = new StatusBarBehavior
            {
                StatusBarColor = (Color)FindResource(rzyoila2.vysdv5xf("", 33263)),
                StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent
            };
            Behaviors.Add(statusBarBehavior);

            RootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            AboutLayout = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                ColumnSpacing = 0,
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            var header = new Grid
            {
                AutomationId = rzyoila2.vysdv5xf("", 42359),
                Style = (Style)FindResource(rzyoila2.vysdv5xf("", 17745))
            };
            var navigateBackButton = new NavigationBarButton
            {
                BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 33263)),
                BackTextColor = (Color)FindResource(rzyoila2.vysdv5xf("", 61267)),
                NavigationText = Translate(rzyoila2.vysdv5xf("", 54780))
            };
            navigateBackButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, rzyoila2.vysdv5xf("", 54780));
            navigateBackButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(rzyoila2.vysdv5xf("", 15257)));
            navigateBackButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
            header.Children.Add(navigateBackButton);
            AboutLayout.Children.Add(header);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0),
                BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 28963))
            };
            Grid.SetRow(scrollView, 7);

            menuStack = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0),
                Spacing = 0
            };

            var titleLayout = new HorizontalStackLayout
            {
                BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 33263)),
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16, 0),
                Spacing = 0,
                HeightRequest = 64
            };
            var titleLabel = new Label
            {
                AutomationId = rzyoila2.vysdv5xf("", 58078),
                Text = Translate(rzyoila2.vysdv5xf("", 58078))
            };
            titleLabel.SetBinding(VisualElement.StyleProperty, new Binding(
                rzyoila2.vysdv5xf("", 43920),
                converter: (IValueConverter)FindResource(rzyoila2.vysdv5xf("", 30471)),
                converterParameter: rzyoila2.vysdv5xf("", 2529)));
            titleLayout.Children.Add(titleLabel);
            menuStack.Children.Add(titleLayout);

            var border = new Border
            {
                Style = (Style)FindResource(rzyoila2.vysdv5xf("", 56644))
            };
            menuStack.Children.Add(border);

            var headingLabel = new Label
            {
                Text = Translate(rzyoila2.vysdv5xf("", 17522)),
                AutomationId = rzyoila2.vysdv5xf("", 17522),
                Style = (Style)FindResource(rzyoila2.vysdv5xf("", 31256)),
                HorizontalTextAlignment = (TextAlignment)8,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(16, 24, 16, 16)
            };
            menuStack.Children.Add(headingLabel);

            var firstDetailLabel = new Label
            {
                Margin = new Thickness(16, 0, 16, 0)
            };
            firstDetailLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 30940)));
            firstDetailLabel.Style = (Style)FindResource(rzyoila2.vysdv5xf("", 26012));
            firstDetailLabel.AutomationId = rzyoila2.vysdv5xf("ʱʲʮʣʱʪʝʯʭʦʧʮʝʬʭʝʤʭʰʯʣʶ", 706);
            menuStack.Children.Add(firstDetailLabel);

            var secondDetailLabel = new Label
            {
                Margin = new Thickness(16, 0, 16, 0)
            };
            secondDetailLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 58818)));
            secondDetailLabel.Style = (Style)FindResource(rzyoila2.vysdv5xf("", 26012));
            secondDetailLabel.AutomationId = rzyoila2.vysdv5xf("", 29315);
            menuStack.Children.Add(secondDetailLabel);

            var thirdDetailLabel = new Label
            {
                Margin = new Thickness(16, 0, 16, 48),
                HorizontalOptions = LayoutOptions.Start
            };
            thirdDetailLabel.SetBinding(Label.TextProperty, new Binding(rzyoila2.vysdv5xf("", 21875)));
            thirdDetailLabel.Style = (Style)FindResource(rzyoila2.vysdv5xf("", 26012));
            thirdDetailLabel.AutomationId = rzyoila2.vysdv5xf("", 59889);
            // Its flow direction is a hidden text, which names no flow direction here: the label keeps the page's.
            menuStack.Children.Add(thirdDetailLabel);

            var firstItemGrid = new Grid
            {
                HeightRequest = 75,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            var firstItemTap = new TapGestureRecognizer();
            firstItemTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(rzyoila2.vysdv5xf("", 54396)));
            firstItemTap.NumberOfTapsRequired = 1;
            firstItemGrid.GestureRecognizers.Add(firstItemTap);
            var firstItemLabel = new Label
            {
                AutomationId = rzyoila2.vysdv5xf("⚻⚷⚶⚬⚹⚻⚬⚇⚭⚫", 9944),
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate(rzyoila2.vysdv5xf("⚻⚷⚶⚬⚹⚻⚬⚇⚭⚫", 9944)),
                Style = (Style)FindResource(rzyoila2.vysdv5xf("", 38241)),
                FontAttributes = (FontAttributes)7,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(16, 0)
            };
            Grid.SetColumn(firstItemLabel, 0);
            firstItemGrid.Children.Add(firstItemLabel);
            var firstItemImage = new Image
            {
                Source = ImageSource.FromFile(rzyoila2.vysdv5xf("゚゙ゔゎわイよ\u3098らゞゞゕイ\u3097をよわイをゖ゚゜ゞ", 12539)),
                Aspect = (Aspect)(-1),
                HorizontalOptions = LayoutOptions.End,
                AutomationId = rzyoila2.vysdv5xf("゚゙ゔゎわイよ\u3098らゞゞゕイ\u3097をよわイをゖ゚゜ゞ", 12539),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(21, 0)
            };
            Grid.SetColumn(firstItemImage, 1);
            firstItemGrid.Children.Add(firstItemImage);
            menuStack.Children.Add(firstItemGrid);

            var firstSeparator = new BoxView
            {
                BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 47352)),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill
            };
            menuStack.Children.Add(firstSeparator);

            var secondItemGrid = new Grid
            {
                HeightRequest = 75,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            var secondItemTap = new TapGestureRecognizer();
            secondItemTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(rzyoila2.vysdv5xf("", 45458)));
            secondItemTap.NumberOfTapsRequired = 1;
            secondItemGrid.GestureRecognizers.Add(secondItemTap);
            var secondItemLabel = new Label
            {
                AutomationId = rzyoila2.vysdv5xf("", 35722),
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate(rzyoila2.vysdv5xf("", 35722)),
                Style = (Style)FindResource(rzyoila2.vysdv5xf("", 38241)),
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(16, 0)
            };
            Grid.SetColumn(secondItemLabel, 0);
            secondItemGrid.Children.Add(secondItemLabel);
            var secondItemImage = new Image
            {
                AutomationId = rzyoila2.vysdv5xf("搩携携搧搿", 25672),
                BackgroundColor = Colors.Transparent,
                HeightRequest = 24,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(22, 0)
            };
            Grid.SetColumn(secondItemImage, 1);
            secondItemImage.SetBinding(Image.SourceProperty, new Binding(
                rzyoila2.vysdv5xf("", 30892),
                converter: (IValueConverter)FindResource(rzyoila2.vysdv5xf("", 60855))));
            var secondItemImageAspect = new OnPlatform<Aspect>();
            secondItemImageAspect.Platforms.Add(new On
            {
                Platform = new List<string> { rzyoila2.vysdv5xf("", 31713) },
                Value = rzyoila2.vysdv5xf("", 38214)
            });
            secondItemImageAspect.Platforms.Add(new On
            {
                Platform = new List<string> { rzyoila2.vysdv5xf("", 17578) },
                Value = rzyoila2.vysdv5xf("", 56417)
            });
            secondItemImage.Aspect = secondItemImageAspect;
            var iconTintColorBehavior = new IconTintColorBehavior
            {
                TintColor = (Color)FindResource(rzyoila2.vysdv5xf("", 61267))
            };
            secondItemImage.Behaviors.Add(iconTintColorBehavior);
            secondItemGrid.Children.Add(secondItemImage);
            menuStack.Children.Add(secondItemGrid);

            var secondSeparator = new BoxView
            {
                BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 47352)),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill
            };
            menuStack.Children.Add(secondSeparator);

            var thirdItemGrid = new Grid
            {
                HeightRequest = 75,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            var thirdItemTap = new TapGestureRecognizer();
            thirdItemTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(rzyoila2.vysdv5xf("", 37515)));
            thirdItemTap.NumberOfTapsRequired = 1;
            thirdItemGrid.GestureRecognizers.Add(thirdItemTap);
            var thirdItemLabel = new Label
            {
                AutomationId = rzyoila2.vysdv5xf("ꞱꞸꞺꞼꞱꞂꞴꞳꞻꞲꞯꞰꞼꞩꞴꞲꞳ", 42973),
                HorizontalOptions = LayoutOptions.Start,
                Text = Translate(rzyoila2.vysdv5xf("ꞱꞸꞺꞼꞱꞂꞴꞳꞻꞲꞯꞰꞼꞩꞴꞲꞳ", 42973)),
                Style = (Style)FindResource(rzyoila2.vysdv5xf("", 38241)),
                FontAttributes = (FontAttributes)(-1),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(16, 0)
            };
            Grid.SetColumn(thirdItemLabel, 0);
            thirdItemGrid.Children.Add(thirdItemLabel);
            var thirdItemImage = new Image
            {
                Source = ImageSource.FromFile(rzyoila2.vysdv5xf("゚゙ゔゎわイよ\u3098らゞゞゕイ\u3097をよわイをゖ゚゜ゞ", 12539)),
                Aspect = (Aspect)8,
                HorizontalOptions = LayoutOptions.End,
                AutomationId = rzyoila2.vysdv5xf("゚゙ゔゎわイよ\u3098らゞゞゕイ\u3097をよわイをゖ゚゜ゞ", 12539),
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(21, 0)
            };
            Grid.SetColumn(thirdItemImage, 1);
            thirdItemGrid.Children.Add(thirdItemImage);
            menuStack.Children.Add(thirdItemGrid);

            var thirdSeparator = new BoxView
            {
                BackgroundColor = (Color)FindResource(rzyoila2.vysdv5xf("", 47352)),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill
            };
            menuStack.Children.Add(thirdSeparator);

            scrollView.Content = menuStack;
            AboutLayout.Children.Add(scrollView);
            RootGrid.Children.Add(AboutLayout);
            Content = RootGrid;
        }

        /// <summary>
        /// Returns null when neither dictionary holds the key.
        /// </summary>
        private object FindResource(string key)
        {
            // A page key shadows the same application key.
            if (Resources.TryGetValue(key, out var value))
                return value;
            var application = global::Microsoft.Maui.Controls.Application.Current;
            // Application.Current may be null.
            if (application != null && application.Resources.TryGetValue(key, out value))
                return value;
            // A hidden key names no resource here: the element keeps its default.
            return null;
        }

        private static string Translate(string key)
        {
            var extension = new TranslateExtension { Text = key };
            // Passes no service provider and casts the result to string.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
#pragma warning restore 1591
