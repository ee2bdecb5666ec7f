using System.Diagnostics;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Helpers;
using Pelvitix.PellaRel.Application.Core.Utilities;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Core.Utilities;
using Pelvitix.PellaRel.Domain.ClinicProvider.Core;
using Pelvitix.PellaRel.Domain.ConfigurationManager;
using Pelvitix.PellaRel.Domain.UserManagement;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs
{
    /// <summary>
    /// Home Page
    /// </summary>
    public partial class HomePage : ContentPage
    {
        Grid grid;
        private Grid RootGrid;
        private ConnectStatusView connectionStatus;

        public HomePage()
        {
            InitializeComponent();
            var _dependencyService = ApplicationContainer.Instance.Resolve<IDependencyService>();
#if Android
            var _statusBarLight = _dependencyService.Get<IStatusBarService>();
            _statusBarLight.SetLightStatusBar();
#endif
            Debug.WriteLine($"$HomePage MAUI5 Start ....{DateTime.Now}");

        }

        protected override void OnAppearing()
        {
            Debug.WriteLine($"$HomePage OnAppearing Start ....{DateTime.Now}");
            try
            {
                base.OnAppearing();
            }
            catch (Exception)
            {
            }
            Debug.WriteLine($"$HomePage OnAppearing END ....{DateTime.Now}");
        }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            Resources = new ResourceDictionary();
            Resources.Add("", new InvertedBoolConverter());

            Behaviors.Add(new StatusBarBehavior
            {
                StatusBarColor = FindResource<Color>(""),
                StatusBarStyle = StatusBarStyle.DarkContent
            });

            var tabContext = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MainTabbedPageViewModel));

            RootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            var contentGrid = new Grid
            {
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star)
                }
            };
            contentGrid.SetBinding(VisualElement.InputTransparentProperty, new Binding { Path = "", Mode = BindingMode.OneWayToSource });

            var headerGrid = new Grid
            {
                AutomationId = "",
                BackgroundColor = FindResource<Color>(""),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                RowDefinitions = { new RowDefinition(GridLength.Auto) },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            Grid.SetRow(headerGrid, 0);

            var headerImage = new Image
            {
                Style = FindResource<Style>(""),
                AutomationId = "",
                Margin = new Thickness(16, 10)
            };
            AutomationProperties.SetIsInAccessibleTree(headerImage, true);
            Grid.SetRow(headerImage, 0);
            Grid.SetColumn(headerImage, 0);
            headerImage.Behaviors.Add(new IconTintColorBehavior { TintColor = FindResource<Color>("") });
            headerGrid.Children.Add(headerImage);

            var menuButton = new NavigationBarButton();
            Grid.SetRow(menuButton, 0);
            Grid.SetColumn(menuButton, 1);
            menuButton.SetValue(NavigationBarButton.ProfileIconWidthProperty, 32d);
            menuButton.SetValue(NavigationBarButton.ProfileIconHeightProperty, 32d);
            menuButton.SetValue(NavigationBarButton.NavigationAutomationIdProperty, "");
            menuButton.SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding { Path = "" });
            menuButton.SetValue(NavigationBarButton.IsMenuButtonProperty, true);
            menuButton.MenuButtonColor = FindResource<Color>("");
            menuButton.Margin = new Thickness(0, 10);
            headerGrid.Children.Add(menuButton);
            contentGrid.Children.Add(headerGrid);

            var batteryInfo = new BatteryInfoView { Margin = new Thickness(0, 0, 0, 0) };
            Grid.SetRow(batteryInfo, 1);
            batteryInfo.SetBinding(BatteryInfoView.BatteryInfoTextProperty, new Binding { Path = "" });
            batteryInfo.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: tabContext));
            batteryInfo.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "" });
            batteryInfo.SetBinding(BatteryInfoView.UpcomingTxInfoTextProperty, new Binding { Path = "" });
            contentGrid.Children.Add(batteryInfo);

            var upperDivider = new Grid
            {
                Margin = new Thickness(0),
                HeightRequest = 10
            };
            Grid.SetRow(upperDivider, 2);
            Grid.SetColumn(upperDivider, 0);
            upperDivider.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: tabContext));
            upperDivider.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "", Converter = FindResource<IValueConverter>("") });
            upperDivider.Children.Add(new Border { Style = FindResource<Style>("") });
            contentGrid.Children.Add(upperDivider);

            var banner = new GradientBannerView { Margin = new Thickness(0, 0, 0, 0) };
            Grid.SetRow(banner, 3);
            banner.SetBinding(GradientBannerView.BannerBodyTextProperty, new Binding { Path = "" });
            banner.SetBinding(GradientBannerView.BannerTappedCommandProperty, new Binding { Path = "" });
            banner.SetBinding(GradientBannerView.BannerTitleTextProperty, new Binding { Path = "" });
            banner.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: tabContext));
            banner.SetBinding(GradientBannerView.IsBatteryDetailsVisibleProperty, new Binding { Path = "" });
            banner.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "" });
            banner.SetBinding(GradientBannerView.BannerTypeProperty, new Binding { Path = "" });
            contentGrid.Children.Add(banner);

            var lowerDivider = new Grid
            {
                Margin = new Thickness(0),
                HeightRequest = 7
            };
            Grid.SetRow(lowerDivider, 4);
            Grid.SetColumn(lowerDivider, 0);
            lowerDivider.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: tabContext));
            lowerDivider.SetBinding(VisualElement.IsVisibleProperty, new Binding { Path = "" });
            lowerDivider.Children.Add(new Border { Style = FindResource<Style>("") });
            contentGrid.Children.Add(lowerDivider);

            var statusScroll = new ScrollView
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(statusScroll, 5);

            connectionStatus = new ConnectStatusView { VerticalOptions = LayoutOptions.Center };
            var statusTrigger = new DataTrigger(typeof(View))
            {
                Binding = new Binding { Path = "" },
                Value = null
            };
            statusTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            connectionStatus.Triggers.Add(statusTrigger);
            statusScroll.Content = connectionStatus;
            contentGrid.Children.Add(statusScroll);

            RootGrid.Children.Add(contentGrid);
            Content = RootGrid;
        }

        private T FindResource<T>(string key)
        {
            if (Resources.TryGetValue(key, out var value) && value is T local)
            {
                return local;
            }
            if (Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value) == true && value is T shared)
            {
                return shared;
            }
            return default;
        }
    }
}
