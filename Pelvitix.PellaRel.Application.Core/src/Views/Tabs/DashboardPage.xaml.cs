/*
 * Code-behind for a MAUI dashboard page that mirrors a header gradient on Android to match the
 * app's layout direction and supplies screen geometry of two buttons to an onboarding guide. The
 * geometry methods take the button coordinates from the guide service, resolved through the
 * view-model locator, and combine them with the buttons' current Width and Height, so their
 * results depend on layout having run. On iOS, two handlers make the collection view header
 * measure itself again when its holder's size or its height changes.
 */
using System.ComponentModel;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DashboardPage : ContentPage
{
    public DashboardPage()
    {
        InitializeComponent();

        // Resolving the right direction for iOS works fine. There are no additional code needed to fix this.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            // Points are relative to the brush bounds, so (1,0) to (0,0) runs the gradient
            // horizontally from right to left.
            if (AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft)
            {
                headerGradientBrush.StartPoint = new Point(1, 0); // Start from the right
                headerGradientBrush.EndPoint = new Point(0, 0);   // Go to the left
            }
            else
            {
                headerGradientBrush.StartPoint = new Point(0, 0); // Start from the left
                headerGradientBrush.EndPoint = new Point(1, 0);   // Continue to the right
            }
        }
    }

    public Rect GetRecordSymptomDrawableArea()
    {
        Point coordinates = ViewModelLocator.Resolve<IOnBoardingGuideService>()
                                            .GetScreenCoordinates(this, recordSymptomButton);

        // Pads the button by 5 on every side: a 100×40 button at (20,300) gives (15,295,110,50).
        return new Rect(coordinates.X - 5, coordinates.Y - 5, this.recordSymptomButton.Width + 10, this.recordSymptomButton.Height + 10);
    }

    public Point GetSecondaryDeviceBannerTooltipCoordinates()
    {
        Point coordinates = ViewModelLocator.Resolve<IOnBoardingGuideService>()
                                            .GetScreenCoordinates(this, secondaryDeviceBannerButton);

        double x = coordinates.X + secondaryDeviceBannerButton.Width / 2 - 16; // Point to - 16px to the left of secondaryDeviceBannerButton center
        if (AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft)
        {
            // Mirrors x against the page Width and subtracts a further 32: with Width 400 and x
            // 100 the result is 268.
            x = Width - x - 32;
        }

        // The y value is the button's bottom edge.
        return new Point(x, coordinates.Y + secondaryDeviceBannerButton.Height);
    }

    private void OnHeaderHolderSizeChanged(object sender, EventArgs e)
    {
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            if (dashboardCollectionView.Header is VisualElement header)
            {
                // Makes the header measure itself again so the collection view picks up its new
                // size.
                header.InvalidateMeasureNonVirtual(InvalidationTrigger.Undefined);
            }
        }
    }

    private void HeaderItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only Height changes lead to a new measure; other property changes are ignored.
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS && e.PropertyName == nameof(VisualElement.Height))
        {
            if (dashboardCollectionView.Header is VisualElement ve)
            {
                ve.InvalidateMeasureNonVirtual(InvalidationTrigger.Undefined);
            }
        }
    }
}
