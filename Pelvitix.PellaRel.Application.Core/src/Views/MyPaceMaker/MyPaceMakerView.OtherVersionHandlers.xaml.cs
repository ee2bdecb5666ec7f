/*
 * Event handlers in a partial page class that force layout to be recomputed. One remeasures the
 * collection view's header after a size change on non-iOS platforms. The other resets a content
 * element's requested height after its visibility changes.
 */
using System;
using System.ComponentModel;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Microsoft.Maui.Devices;
using CommunityToolkit.Maui;
using Microsoft.Maui;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Pelvitix.PellaRel.Application.Core.Constants;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.ViewModels.SupportedDevice;

namespace Pelvitix.PellaRel.Application.Core.Views.MyPaceMaker
{
    public partial class MyPaceMakerView : ContentPage
    {
        private void CollectionView_SizeChanged(object sender, EventArgs e, int a)
        {
            if (DeviceInfo.Current.Platform != DevicePlatform.iOS)
            {
                if (PaceMakerCollectionView.Header is VisualElement headerElement)
                {
                    // Both triggers are combined into one flag value, so a single invalidation
                    // asks layout to recompute the header's size and its horizontal placement.
                    headerElement.InvalidateMeasureNonVirtual(InvalidationTrigger.MeasureChanged | InvalidationTrigger.HorizontalOptionsChanged);
                }
            }
        }

        private async void OnZeroCouponPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //Set height to default value when ZeroCouponCarousel is visible/invisiable
            if (e.PropertyName == nameof(VisualElement.IsVisible))
            {
                // The one-millisecond await lets the property-change notification finish before
                // the height is touched, so the reset runs in a later continuation.
                await Task.Delay(1);
                ZeroCouponReminderContent.HeightRequest = 0;
                // Setting 0 first means this assignment is always a real change, even if the
                // height was already -1. A value of -1 means no requested height, so layout sizes
                // the content itself.
                ZeroCouponReminderContent.HeightRequest = -1;
            }
        }
    }
}
