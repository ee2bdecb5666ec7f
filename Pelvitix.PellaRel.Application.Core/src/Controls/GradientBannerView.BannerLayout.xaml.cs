/*
 * Builds the banner's visual tree in code. An outer grid holds a top border row and a content row
 * with an icon, a text stack and an arrow. DataTriggers on BannerType pick the background brush,
 * icon and visibilities. Tapping the content runs BannerTappedCommand, and the label styles and
 * arrow image bind to the nearest ancestor ViewModelBase.
 */
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
namespace Pelvitix.PellaRel.Application.Core.Controls;

[XamlFilePath("Controls\\GradientBannerView.xaml")]
public partial class GradientBannerView : ContentView
{
    private GradientBannerView GradientBanner;

    private void InitializeComponent()
    {
        INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
        NameScope.SetNameScope(this, nameScope);
        nameScope.RegisterName(nameof(GradientBanner), this);
        if (StyleId == null)
        {
            StyleId = nameof(GradientBanner);
        }
        GradientBanner = this;

        var arrowImageConverter = new ArrowBannerRightImageConverter();

        var messageBrush = CreateBannerBrush(
            new GradientStop((Color)FindApplicationResource(""), 0f),
            new GradientStop((Color)FindApplicationResource(""), 0.4f));

        var batteryLeftBrush = CreateBannerBrush(
            new GradientStop(new Color(0.9607843f, 0.8666667f, 0.6509804f, 1f), 0f),
            new GradientStop((Color)FindApplicationResource(""), 0.4f));

        var urgentBrush = CreateBannerBrush(
            new GradientStop((Color)FindApplicationResource(""), 0f),
            new GradientStop((Color)FindApplicationResource(""), 0.66f));

        var bannerGrid = new Grid
        {
            BindingContext = GradientBanner,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Fill,
            IsVisible = true,
            Padding = new Thickness(0),
            IsClippedToBounds = true,
        };
        bannerGrid.Triggers.Add(CreateBannerTrigger(typeof(Grid), HomeScreenBanners.UrgentMessage, VisualElement.BackgroundProperty, urgentBrush));
        bannerGrid.Triggers.Add(CreateBannerTrigger(typeof(Grid), HomeScreenBanners.BatteryUnavailable, VisualElement.BackgroundProperty, messageBrush));
        bannerGrid.Triggers.Add(CreateBannerTrigger(typeof(Grid), HomeScreenBanners.BatteryLeft, VisualElement.BackgroundProperty, batteryLeftBrush));
        bannerGrid.Triggers.Add(CreateBannerTrigger(typeof(Grid), HomeScreenBanners.ImportantMessage, VisualElement.BackgroundProperty, messageBrush));
        bannerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        bannerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var topBorder = new Border();
        Grid.SetRow(topBorder, 0);
        topBorder.Style = (Style)FindApplicationResource("");
        bannerGrid.Children.Add(topBorder);

        var contentGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Fill,
            IsVisible = true,
            Padding = new Thickness(0, -10, 0, 0),
            Margin = new Thickness(16, 0),
        };
        Grid.SetRow(contentGrid, 1);
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(BannerTappedCommand)));
        contentGrid.GestureRecognizers.Add(tapGesture);

        var bannerIcon = new Image
        {
            HorizontalOptions = LayoutOptions.Start,
            AutomationId = "",
            VerticalOptions = LayoutOptions.Center,
            Source = ImageSource.FromFile(""),
        };
        Grid.SetColumn(bannerIcon, 0);
        Grid.SetRow(bannerIcon, 0);
        var batteryLeftIconTrigger = CreateBannerTrigger(typeof(Image), HomeScreenBanners.BatteryLeft, Image.SourceProperty, ImageSource.FromFile(""));
        batteryLeftIconTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 38d });
        batteryLeftIconTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 35d });
        bannerIcon.Triggers.Add(batteryLeftIconTrigger);
        bannerIcon.Triggers.Add(CreateBannerTrigger(typeof(Image), HomeScreenBanners.UrgentMessage, Image.SourceProperty, ImageSource.FromFile("")));
        contentGrid.Children.Add(bannerIcon);

        var arrowImage = new Image
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 5, 0),
            IsVisible = true,
        };
        Grid.SetColumn(arrowImage, 2);
        Grid.SetRow(arrowImage, 0);
        arrowImage.SetBinding(Image.SourceProperty, new Binding(nameof(ViewModelBase.IsRightToLeftLanguageSelected), converter: arrowImageConverter, source: CreateViewModelSource()));
        arrowImage.Triggers.Add(CreateBannerTrigger(typeof(Image), HomeScreenBanners.BatteryUnavailable, VisualElement.IsVisibleProperty, false));
        arrowImage.Triggers.Add(CreateBannerTrigger(typeof(Image), HomeScreenBanners.BatteryLeft, VisualElement.IsVisibleProperty, false));
        contentGrid.Children.Add(arrowImage);

        var textStack = new VerticalStackLayout
        {
            Margin = new Thickness(10, 21),
        };
        Grid.SetRow(textStack, 0);
        Grid.SetColumn(textStack, 1);
        textStack.Triggers.Add(CreateBannerTrigger(typeof(VerticalStackLayout), HomeScreenBanners.BatteryUnavailable, View.MarginProperty, new Thickness(10, 28)));

        var titleLabel = new Label
        {
            AutomationId = "",
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            Padding = new Thickness(0, 0, 0, 5),
            IsVisible = true,
        };
        titleLabel.SetBinding(VisualElement.StyleProperty, new Binding(".", converter: (IValueConverter)FindApplicationResource(""), converterParameter: "", source: CreateViewModelSource()));
        titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(BannerTitleText)));
        titleLabel.Triggers.Add(CreateBannerTrigger(typeof(Label), HomeScreenBanners.BatteryUnavailable, VisualElement.IsVisibleProperty, false));
        textStack.Children.Add(titleLabel);

        var messageLabel = new Label
        {
            AutomationId = "",
            HorizontalOptions = LayoutOptions.Start,
            LineBreakMode = LineBreakMode.WordWrap,
            Padding = new Thickness(0),
        };
        messageLabel.SetBinding(VisualElement.StyleProperty, new Binding(".", converter: (IValueConverter)FindApplicationResource(""), converterParameter: "", source: CreateViewModelSource()));
        messageLabel.SetBinding(Label.TextProperty, new Binding(nameof(BannerBodyText)));
        messageLabel.VerticalOptions = LayoutOptions.Center;
        textStack.Children.Add(messageLabel);

        contentGrid.Children.Add(textStack);
        bannerGrid.Children.Add(contentGrid);

        Content = bannerGrid;
    }

    private LinearGradientBrush CreateBannerBrush(GradientStop firstStop, GradientStop secondStop)
    {
        var brush = new LinearGradientBrush { BindingContext = GradientBanner };
        brush.SetBinding(LinearGradientBrush.StartPointProperty, new Binding(nameof(StartPoint)));
        brush.SetBinding(LinearGradientBrush.EndPointProperty, new Binding("ᑑᑺᑰᑄᑻᑽᑺᑠ"));
        brush.GradientStops = new GradientStopCollection { firstStop, secondStop };
        return brush;
    }

    /// <summary>
    /// Applies the setter only while BannerType equals the given banner; several triggers on one
    /// element make it switch, for example the outer grid shows the urgent brush for UrgentMessage.
    /// </summary>
    private static DataTrigger CreateBannerTrigger(Type targetType, HomeScreenBanners banner, BindableProperty property, object value)
    {
        var trigger = new DataTrigger(targetType)
        {
            Binding = new Binding(nameof(BannerType)),
            Value = banner,
        };
        trigger.Setters.Add(new Setter { Property = property, Value = value });
        return trigger;
    }

    private static RelativeBindingSource CreateViewModelSource()
    {
        return new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ViewModelBase));
    }

    /// <summary>
    /// Returns null when no application is running or the key is absent, so the callers get a null
    /// colour, style or converter.
    /// </summary>
    private static object FindApplicationResource(string key)
    {
        object value = null;
        Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value);
        return value;
    }
}
