using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using System.Windows.Input;
namespace Pelvitix.PellaRel.Application.Core.Controls;

/// <summary>
/// GradientBannerView Partial Class for GradientBannerView.xaml
/// </summary>
public partial class GradientBannerView : ContentView
{
    /// <summary>
    /// BannerTappedCommandProperty      
    /// </summary>
    public static readonly BindableProperty BannerTappedCommandProperty = BindableProperty.Create(nameof(BannerTappedCommand), typeof(ICommand), typeof(GradientBannerView), new RelayCommand(() => { }));

    /// <summary>
    /// BannerTypeProperty
    /// </summary>
    public static readonly BindableProperty BannerTypeProperty = BindableProperty.Create(nameof(BannerType), typeof(HomeScreenBanners), typeof(GradientBannerView));

    /// <summary>
    /// BannerTitleTextProperty
    /// </summary>
    public static readonly BindableProperty BannerTitleTextProperty = BindableProperty.Create(nameof(BannerTitleText), typeof(string), typeof(GradientBannerView));

    /// <summary>
    /// BannerBodyTextProperty
    /// </summary>
    public static readonly BindableProperty BannerBodyTextProperty = BindableProperty.Create(nameof(BannerBodyText), typeof(string), typeof(GradientBannerView));

    /// <summary>
    /// IsBatteryDetailsVisibleProperty    
    /// </summary>
    public static readonly BindableProperty IsBatteryDetailsVisibleProperty = BindableProperty.Create(nameof(IsBatteryDetailsVisible), typeof(bool), typeof(GradientBannerView), false);

    /// <summary>
    /// StartPointProperty
    /// </summary>
    public static readonly BindableProperty StartPointProperty = BindableProperty.Create(nameof(StartPoint), typeof(Point), typeof(GradientBannerView));

    /// <summary>
    /// EndPointProperty
    /// </summary>
    public static readonly BindableProperty EndPointProperty = BindableProperty.Create(nameof(EndPoint), typeof(Point), typeof(GradientBannerView));

    #region Property  
    /// <summary>
    /// Gets or sets the start point.
    /// </summary>
    /// <value>
    /// The start point.
    /// </value>
    public Point StartPoint
    {
        get => (Point)GetValue(StartPointProperty);
        set => SetValue(StartPointProperty, value);
    }

    /// <summary>
    /// Gets or sets the end point.
    /// </summary>
    /// <value>
    /// The end point.
    /// </value>
    public Point EndPoint
    {
        get => (Point)GetValue(EndPointProperty);
        set => SetValue(EndPointProperty, value);
    }
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="GradientBannerView"/> class.
    /// </summary>
    public GradientBannerView()
    {
        // InitializeComponent runs first so the XAML-defined content exists before the gradient
        // points are assigned.
        InitializeComponent();

        // The gradient is fixed once, from the app's requested layout direction at construction; a
        // later direction change does not update StartPoint or EndPoint unless they are set again.
        if (AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft)
        {
            // Right-to-left: the gradient runs from the right edge (x = 1) to the left edge (x =
            // 0) in relative coordinates, so its start colour sits on the reading side.
            StartPoint = new Point(1, 0);
            EndPoint = new Point(0, 0);
        }
        else
        {
            // Left-to-right: from (0, 0) to (1, 0), a purely horizontal gradient, since y stays 0
            // at both ends.
            StartPoint = new Point(0, 0);
            EndPoint = new Point(1, 0);
        }
    }

    /// <summary>
    /// BannerTappedCommand
    /// </summary>
    public ICommand BannerTappedCommand
    {
        // Unless a binding replaces it, this returns the default do-nothing RelayCommand from the
        // property definition, so a tap with no bound command has no effect.
        get => (ICommand)GetValue(BannerTappedCommandProperty);
        set => SetValue(BannerTappedCommandProperty, value);
    }

    /// <summary>
    /// BannerTitle
    /// </summary>        
    public string BannerTitleText
    {
        // Null until set, as no default value is registered.
        get => (string)GetValue(BannerTitleTextProperty);
        set => SetValue(BannerTitleTextProperty, value);
    }

    /// <summary>
    /// BannerBodyText
    /// </summary>        
    public string BannerBodyText
    {
        get => (string)GetValue(BannerBodyTextProperty);
        set => SetValue(BannerBodyTextProperty, value);
    }

    /// <summary>
    /// ShowbatteryDetails
    /// </summary>
    public bool IsBatteryDetailsVisible
    {
        // Defaults to false, so battery details stay hidden unless explicitly enabled.
        get => (bool)GetValue(IsBatteryDetailsVisibleProperty);
        set => SetValue(IsBatteryDetailsVisibleProperty, value);
    }

    /// <summary>
    /// BannerType
    /// </summary>
    public HomeScreenBanners BannerType
    {
        // With no default given, this returns the enum's zero value until a type is set.
        get => (HomeScreenBanners)GetValue(BannerTypeProperty);
        set => SetValue(BannerTypeProperty, value);
    }
}
