using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Devices;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
/// HeartRatePdsOnBoardingView - Inherits from ContentPage.
/// Page:Heart Data Sharing Onboarding Screen layout.
/// </summary>
public partial class HeartRatePdsOnBoardingView : ContentPage
{
    /// <summary>
    /// initializes the page components
    /// </summary>
    public HeartRatePdsOnBoardingView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// called when the page size is allocated
    /// </summary>
    /// <param name="width">screen width</param>
    /// <param name="height">screen height</param>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // The guided walkthrough starts only on Android, and only once the page has a size to
        // measure against.
        if (DeviceInfo.Platform != DevicePlatform.Android) return;
        // Nothing starts when the binding context is missing or of another view model type.
        if (BindingContext is not HeartRatePdsOnBoardingViewModel viewModel) return;
        // OnSizeAllocated can run more than once, for example on rotation or resize, so this call
        // may repeat for the same page.
        viewModel.CheckAndInitiateOnBoarding();
    }

    /// <summary>
    /// Gets the absolute screen area of the information icon for external measurement.
    /// </summary>
    /// <returns>Rectangle representing the information icon's absolute screen area</returns>
    public Microsoft.Maui.Graphics.Rect GetInformationIconArea()
    {
        var onBoardingService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        var absolutePosition = onBoardingService.GetScreenCoordinates(this, this.informationIcon);
        // Size comes from the icon itself. Before the icon is laid out, MAUI reports -1 for Width
        // and Height.
        return new Microsoft.Maui.Graphics.Rect(absolutePosition.X, absolutePosition.Y, this.informationIcon.Width, this.informationIcon.Height);
    }
}
