/*
 * On iOS, a height change on MPMView triggers a short delay and then forces the collection view's
 * header to re-measure.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.MyPaceMaker;

public partial class MyPaceMakerView : ContentPage
{
    public MyPaceMakerView()
    {
        InitializeComponent();

        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            MPMView.PropertyChanged += OnPropertyChangedHandler;
        }
    }

    private async void OnPropertyChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == Constants.Height)
        {
            // Awaiting lets this handler return before the header is invalidated, about 10 ms
            // later.
            await Task.Delay(10);
            // Null event args are fine here because the method reads neither argument.
            CollectionView_SizeChanged(MyPaceMakerCollectionView, null);
        }
    }

    private void CollectionView_SizeChanged(object sender, EventArgs e)
    {
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            var headerView = MyPaceMakerCollectionView.Header as Microsoft.Maui.Controls.VisualElement;
            // If the header is not a VisualElement, the cast yields null and nothing is
            // re-measured.
            headerView?.InvalidateMeasureNonVirtual(Microsoft.Maui.Controls.Internals.InvalidationTrigger.Undefined);
        }
    }
}
