/*
 * Builds the whole page in code: a fixed header row holds a back button bound to the view model's
 * BackButtonCommand, and a scrollable row below holds a title, a graph area, a separator and a
 * note. All bindings resolve against the page's BindingContext. Visual values come from
 * GetStaticResource, so any missing resource leaves that property at its default.
 */
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl;
using Pelvitix.PellaRel.Application.Core.Controls.CalendarControl;
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using iOSPage = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.Page;
using UIModalPresentationStyle = Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.UIModalPresentationStyle;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    /// <summary>
    /// Partial Class HealthDataInfoView.
    /// </summary>
    /// <seealso cref="Microsoft.Maui.Controls.ContentPage" />
    public partial class HealthDataInfoView : ContentPage
    {
        private Grid RootGrid;
        private Grid HealthDataLayout;
        private Grid HomeLayout;

        public HealthDataInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The bar graph, linear graph and calendar share row 0 of graphGrid, so their three
        /// visibility flags decide which one shows; if more than one is true, they overlap.
        /// </summary>
        private void InitializeComponent()
        {
            FlowDirection = Device.FlowDirection;
            iOSPage.SetUseSafeArea(this, true);
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetHasNavigationBar(this, true);
            BackgroundColor = GetStaticResource<Color>("");
            iOSPage.SetModalPresentationStyle(
                this.On<Microsoft.Maui.Controls.PlatformConfiguration.iOS>(),
                DeviceInfo.Idiom == DeviceIdiom.Tablet
                    ? UIModalPresentationStyle.Automatic
                    : UIModalPresentationStyle.PageSheet);

            Resources.Add(new ResourceDictionary
            {
                { "", new BackButtonImageConverter() },
            });

            var gridStyle = new Style(typeof(Grid));
            gridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = 6d });
            gridStyle.Setters.Add(new Setter { Property = Grid.ColumnSpacingProperty, Value = 6d });
            Resources.Add(gridStyle);

            var stackStyle = new Style(typeof(VerticalStackLayout));
            stackStyle.Setters.Add(new Setter { Property = StackBase.SpacingProperty, Value = 6d });
            Resources.Add(stackStyle);

            RootGrid = new Grid
            {
                StyleId = nameof(RootGrid),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };

            HealthDataLayout = new Grid
            {
                StyleId = nameof(HealthDataLayout),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
            };
            HealthDataLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            HealthDataLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            HomeLayout = new Grid
            {
                StyleId = nameof(HomeLayout),
                AutomationId = "",
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 44d,
                Margin = new Thickness(7.5, 12d),
            };
            Grid.SetRow(HomeLayout, 0);

            var backButton = new NavigationBarButton
            {
                HorizontalOptions = LayoutOptions.Fill,
            };
            backButton.SetValue(NavigationBarButton.IsBackButtonProperty, true);
            backButton.NavigationText = (string)((IMarkupExtension)new TranslateExtension { Text = "" }).ProvideValue(null);
            backButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
            backButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding { Path = nameof(HealthDataInfoViewModel.BackButtonCommand) });
            backButton.BackTextColor = GetStaticResource<Color>("");
            HomeLayout.Children.Add(backButton);
            HealthDataLayout.Children.Add(HomeLayout);

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.Fill,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            };
            Grid.SetRow(scrollView, 1);

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var titleLabel = new Label
            {
                AutomationId = "",
                TextColor = GetStaticResource<Color>(""),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Fill,
                FontSize = 17d,
                Margin = new Thickness(20d, 32d),
                FontFamily = "",
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding { Path = "" });
            Grid.SetRow(titleLabel, 0);
            contentGrid.Children.Add(titleLabel);

            var graphGrid = new Grid
            {
                Margin = new Thickness(20d, 6d, 20d, 0d),
                VerticalOptions = LayoutOptions.Fill,
            };
            Grid.SetRow(graphGrid, 1);
            graphGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            graphGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var barGraph = new BarGraph
            {
                AutomationId = "",
                BackgroundColor = GetStaticResource<Color>(""),
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 350d,
            };
            Grid.SetRow(barGraph, 0);
            barGraph.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = nameof(HealthDataInfoViewModel.IsActiveMovementInfo) });
            barGraph.SetValue(BarGraph.IsToolTipOnBarAvailableProperty, true);
            barGraph.TextColor = GetStaticResource<Color>("");
            barGraph.SetValue(BarGraph.IsDummyScreenProperty, false);
            barGraph.LineColor = GetStaticResource<Color>("");
            barGraph.BarColor = GetStaticResource<Color>("");
            barGraph.SetBinding(BarGraph.BarGraphSourceProperty, new Binding { Path = "" });
            graphGrid.Children.Add(barGraph);

            var linearGraph = new LinearGraph
            {
                AutomationId = "",
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 350d,
            };
            Grid.SetRow(linearGraph, 0);
            linearGraph.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = nameof(HealthDataInfoViewModel.IsHeartRateInfo) });
            linearGraph.TextColor = GetStaticResource<Color>("");
            linearGraph.LineColor = GetStaticResource<Color>("");
            linearGraph.FirstGraphColor = GetStaticResource<Color>("");
            linearGraph.SecondGraphColor = GetStaticResource<Color>("");
            linearGraph.SetValue(LinearGraph.IsToolTipOnBarAvailableProperty, true);
            linearGraph.SetValue(LinearGraph.IsDummyScreenProperty, true);
            linearGraph.SetBinding(LinearGraph.LinearGraphSourceProperty, new Binding { Path = "" });
            linearGraph.BackgroundColor = GetStaticResource<Color>("");
            graphGrid.Children.Add(linearGraph);

            var calendarLayout = new VerticalStackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
            };
            Grid.SetRow(calendarLayout, 0);
            calendarLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = nameof(HealthDataInfoViewModel.IsTransmissionsLogInfo) });

            var calendarView = new MclhCalendarView
            {
                AutomationId = "",
            };
            calendarView.SetBinding(MclhCalendarView.HighlightedDatesProperty, new Binding { Path = "" });
            calendarView.SetBinding(MclhCalendarView.CurrentDateProperty, new Binding { Path = "" });
            calendarView.SetValue(MclhCalendarView.DisableMonthChangeProperty, true);
            calendarLayout.Children.Add(calendarView);
            graphGrid.Children.Add(calendarLayout);

            var separator = new BoxView
            {
                Color = GetStaticResource<Color>(""),
                HeightRequest = 1d,
            };
            Grid.SetRow(separator, 1);
            graphGrid.Children.Add(separator);
            contentGrid.Children.Add(graphGrid);

            var noteLabel = new Label
            {
                AutomationId = "",
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = GetStaticResource<Color>(""),
                FontSize = 17d,
                Margin = new Thickness(20d, 8d),
                FontFamily = "",
            };
            Grid.SetRow(noteLabel, 2);
            noteLabel.SetBinding(Label.TextProperty, new Binding { Path = "" });
            contentGrid.Children.Add(noteLabel);

            scrollView.Content = contentGrid;
            HealthDataLayout.Children.Add(scrollView);
            RootGrid.Children.Add(HealthDataLayout);

            Content = RootGrid;
        }

        /// <summary>
        /// Looks up the key in the page's own resources first, then in the application's. A missing
        /// key, or a value that is not a T, returns default; for Color that is null.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            // The page's resources keep its converter under the same emptied key as its colours.
            if ((Resources.TryGetValue(key, out var value)
                || (Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value) ?? false)) && value is T resource)
            {
                return resource;
            }

            return default;
        }
    }
}
