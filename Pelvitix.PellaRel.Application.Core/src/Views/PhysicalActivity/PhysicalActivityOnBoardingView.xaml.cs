/*
 * Code-behind for a physical-activity onboarding page: on Android it advances the bound view
 * model's tour once, on the first size allocation, and it reports screen rectangles around two
 * named frames. Both rectangle methods get the frame's screen position from the resolved
 * IOnBoardingGuideService and add their own size adjustments.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Views;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PhysicalActivity;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.PhysicalActivity;

[SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "OnboardingView.xaml.cs is implemented based on later version. Cannot revise for now.")]
public partial class PhysicalActivityOnBoardingView : ContentPage
{
    /// <summary>
    /// Stays true for the page's lifetime, so the Android skip happens at most once per instance.
    /// </summary>
    private bool _androidStepSkipped;

    public PhysicalActivityOnBoardingView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// On Android the first size allocation advances the tour by one step; repeated ones
    /// during layout or rotation leave the tour where it is.
    /// </summary>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            if (!_androidStepSkipped && BindingContext is PhysicalActivityOnBoardingViewModel viewModel)
            {
                // Set before calling SkipStepExecute, so any layout pass that runs while the step
                // advances sees the flag and does not skip again.
                _androidStepSkipped = true;
                viewModel.SkipStepExecute();
            }
        }
    }

    public Rect GetDayWeekMonthButtonDrawableArea()
    {
        var screenCoordinates = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, DayWeekMonthButtonFrame);

        // Pads by 10 on every side: a 80x40 frame at (50,100) gives (40,90,100,60).
        return new Rect(screenCoordinates.X - 10,
            screenCoordinates.Y - 10,
            DayWeekMonthButtonFrame.Width + 20,
            DayWeekMonthButtonFrame.Height + 20);
    }

    public Rect GetTimeCapturedDrawableArea()
    {
        var screenCoordinates = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, TimeCapturedBodyFrame);

        // No padding; only the bottom is trimmed by 10: a 200x120 frame at (0,300) gives
        // (0,300,200,110).
        return new Rect(screenCoordinates.X,
                        screenCoordinates.Y,
                        TimeCapturedBodyFrame.Width,
                        TimeCapturedBodyFrame.Height - 10);
    }
}
