using Localization;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Core.Localization.Extensions;
using Pelvitix.PellaRel.Core.Navigation;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext;
using Pelvitix.PellaRel.Maui.Views.MyPaceMaker;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Converters;
#if IOS
using UIKit;
#endif

namespace Pelvitix.PellaRel.Application.Core.Views.MyPaceMaker;

public partial class MyPaceMakerView : ContentPage  //NOSONAR suppressing this warring because this partial class
{
#if IOS
    private UIView? _navbarView;

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        if (_navbarView != null) return;
        _navbarView = GetNavigationBarView();
        if (_navbarView == null)
        {
            await Task.Delay(200);
            OnAppearing();
        }
        else
        {
           ChangeNavigationBarAccessibilityValues(Ms2ppLocalizeStrings.My_Pacemaker_Button);
        }
    }
#endif

    private DataTemplate CreateItemTemplate() => new DataTemplate(() =>
    {
        var grid = new Grid
        {
            Padding = GetItemPadding(),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) },
                new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) }
            }
        };

        var detailsLayout = new VerticalStackLayout();
        Grid.SetRow(detailsLayout, 0);
        Grid.SetColumn(detailsLayout, 0);

        var titleLabel = new Label
        {
            AutomationId = "",
            HorizontalOptions = LayoutOptions.Start
        };
        AutomationProperties.SetIsInAccessibleTree(titleLabel, true);
        titleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
        titleLabel.SetBinding(Label.TextProperty, new Binding(""));
        detailsLayout.Children.Add(titleLabel);

        var subtitleLabel = new Label
        {
            AutomationId = "",
            HorizontalOptions = LayoutOptions.Start
        };
        AutomationProperties.SetIsInAccessibleTree(subtitleLabel, true);
        subtitleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
        subtitleLabel.SetBinding(Label.TextProperty, new Binding(""));
        detailsLayout.Children.Add(subtitleLabel);

        grid.Children.Add(detailsLayout);

        var actionLayout = new VerticalStackLayout
        {
            BackgroundColor = Colors.Transparent,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(actionLayout, 0);
        Grid.SetColumn(actionLayout, 1);
        actionLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding(""));

        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("", source: FindByName("")));
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(""));
        actionLayout.GestureRecognizers.Add(tapGesture);

        var actionImage = new Image
        {
            AutomationId = "",
            BackgroundColor = Colors.Transparent,
            HeightRequest = 28d,
            WidthRequest = 28d,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Fill
        };
        AutomationProperties.SetIsInAccessibleTree(actionImage, true);
        actionImage.SetBinding(Image.SourceProperty, new Binding("ﱖﱫﱺﱲﰭﰱﱛﱶﱭﱺﱼﱫﱶﱰﱱﱖﱼﱰﱱﱌﱰﱪﱭﱼﱺ"));
        actionLayout.Children.Add(actionImage);

        var actionLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            AutomationId = "",
            Text = (string)((IMarkupExtension)new Ms2ppTranslateExtension { Text = "" }).ProvideValue(new XamlServiceProvider())
        };
        AutomationProperties.SetIsInAccessibleTree(actionLabel, true);
        actionLabel.SetBinding(VisualElement.IsEnabledProperty, new Binding(""));
        actionLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
        actionLabel.SetBinding(Label.TextColorProperty, new Binding("", converter: (IValueConverter)FindResource("εΈΏΕ΄΅ΨΌ\u0380Ά΄\u03A2Ύ\u038DΎΓ\u03A2ΎΏΗ΄ΓΕ΄Γ")));
        actionLayout.Children.Add(actionLabel);

        grid.Children.Add(actionLayout);

        var infoLayout = new VerticalStackLayout
        {
            Margin = new Thickness(16d, 8d, 16d, 8d),
            HorizontalOptions = LayoutOptions.Fill,
            Spacing = 0d
        };

        var infoTitleLabel = new Label
        {
            AutomationId = ""
        };
        AutomationProperties.SetIsInAccessibleTree(infoTitleLabel, true);
        infoTitleLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
        infoTitleLabel.SetBinding(Label.TextProperty, new Binding(""));
        infoLayout.Children.Add(infoTitleLabel);

        var infoValueLabel = new Label();
        infoValueLabel.SetBinding(VisualElement.StyleProperty, CreateStyleBinding(""));
        infoValueLabel.SetBinding(Label.TextProperty, new Binding(""));
        infoLayout.Children.Add(infoValueLabel);

        var infoBorder = new Border
        {
            Margin = new Thickness(0d, 15d, 0d, 0d),
            Stroke = (Brush)FindResource(""),
            Content = infoLayout
        };
        Grid.SetRow(infoBorder, 1);
        Grid.SetColumn(infoBorder, 0);
        Grid.SetColumnSpan(infoBorder, 2);

        grid.Children.Add(infoBorder);

        return grid;
    });

    private Binding CreateStyleBinding(string converterParameter) =>
        new Binding("\uF39A", converter: (IValueConverter)FindResource(""), converterParameter: converterParameter);

    private object? FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        return Microsoft.Maui.Controls.Application.Current?.Resources[key];
    }

    private static Thickness GetItemPadding()
    {
        var converter = new ThicknessTypeConverter();
        if (DeviceInfo.Platform == DevicePlatform.iOS)
            return (Thickness)converter.ConvertFromInvariantString("钢钥钿钢钡钿钢钥钿钢钥")!;
        if (DeviceInfo.Platform == DevicePlatform.Android)
            return (Thickness)converter.ConvertFromInvariantString("")!;
        return default;
    }
}
