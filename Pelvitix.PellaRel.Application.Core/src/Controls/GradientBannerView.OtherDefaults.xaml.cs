/*
 * Registers the banner control's bindable properties in its static constructor, giving each a
 * default value and a two-way binding mode so changes made on the control flow back to the bound
 * source.
 */
using System.Windows.Input;

using Pelvitix.PellaRel.Application.Core.Services.Common;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public partial class GradientBannerView : ContentView
    {
        /// <summary>
        /// Runs once, before the type is first used, so every property here is registered before
        /// any instance is created or bound.
        /// </summary>
        static GradientBannerView()
        {
            BannerTappedCommandProperty =
                BindableProperty.Create(nameof(BannerTappedCommand), typeof(ICommand), typeof(GradientBannerView), null,
              BindingMode.TwoWay);

            // With no bound value, the banner type starts as BatteryUnavailable.
            BannerTypeProperty =
                BindableProperty.Create(nameof(BannerType), typeof(HomeScreenBanners), typeof(GradientBannerView), HomeScreenBanners.BatteryUnavailable,
                BindingMode.TwoWay);

            // The title and body texts start as empty strings rather than null.
            BannerTitleTextProperty =
                BindableProperty.Create(nameof(BannerTitleText), typeof(string), typeof(GradientBannerView), "",
                BindingMode.TwoWay);

            BannerBodyTextProperty =
              BindableProperty.Create(nameof(BannerBodyText), typeof(string), typeof(GradientBannerView), "",
              BindingMode.TwoWay);

            IsBatteryDetailsVisibleProperty =
                BindableProperty.Create(nameof(IsBatteryDetailsVisible), typeof(bool), typeof(GradientBannerView), false,
                BindingMode.TwoWay);

            // The gradient start and end points hold Point values and use the same two-way mode.
            StartPointProperty =
                BindableProperty.Create(nameof(StartPoint), typeof(Point), typeof(GradientBannerView), null, BindingMode.TwoWay);

            EndPointProperty =
                BindableProperty.Create(nameof(EndPoint), typeof(Point), typeof(GradientBannerView), null, BindingMode.TwoWay);
        }
    }
}
