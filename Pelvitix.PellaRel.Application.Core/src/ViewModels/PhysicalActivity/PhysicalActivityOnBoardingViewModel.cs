/*
 * Runs a step-by-step onboarding tour over the physical activity page. Each call to
 * OnBoardingGotItCommandExecute moves OnboardingPageStatus on by one and shows that step's guide
 * configuration, built from an area measured on the current page view. Going past the last step,
 * or going back, closes the tour, marks the PhysicalActivity workflow Completed and returns to the
 * physical activity main page. On iOS the tour starts itself on navigation, but only while the
 * display status is still NotStarted.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PhysicalActivity;

using Common;
using Pelvitix.PellaRel.Application.Core;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using OnboardingProvider = Domain.OnboardingProvider.OnboardingProvider;
using Services.Common;
using Services.OnBoardingGuide;
using Services.OnBoardingGuide.OnBoardingConfig.PhysicalActivity;
using Views.PhysicalActivity;

public class PhysicalActivityOnBoardingViewModel : ViewModelBase
{
    public PhysicalActivityOnBoardingViewModel()
    {
        RegisterBackButton(BackButtonCommand);
    }

    internal override void OnPageNavigated()
    {
        base.OnPageNavigated();
        // Only iOS starts the tour from here; on other platforms this override does not start it.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            UpdateOnBoardingDisplayStatus();
        }
    }

    internal void UpdateOnBoardingDisplayStatus()
    {
        if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
        {
            // Resetting to PageClose before the advance below makes the tour begin from the step
            // after PageClose, not from a leftover step.
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            OnBoardingGotItCommandExecute();
            // Recording InProgress stops later navigations to this page from starting the tour
            // again.
            v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
        }
    }

    /// <summary>
    /// Moves the tour on by one step.
    /// </summary>
    internal void SkipStepExecute()
    {
        OnBoardingGotItCommandExecute();
    }

    public override void GoBack()
    {
        OnBoardingCloseCommandExecute(true);
    }

    public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
    {
        ViewModelLocator.Resolve<IOnBoardingGuideService>().CloseOnBoarding(isCompleted);
        // The workflow is recorded as Completed whatever isCompleted is; only the guide service
        // receives the flag.
        ViewModelLocator.Resolve<OnboardingProvider.IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingProvider.OnboardingWorkflow.PhysicalActivity, OnboardingProvider.OnboardingStatus.Completed);
        OnboardingPageStatus = OnBoardingPageStatus.PageClose;
        v_NavigationService.RemoveUpToAsync<PhysicalActivityMainPageViewModel>();
    }

    public override void OnBoardingGotItCommandExecute()
    {
        // Advancing relies on the enum's order: any value not handled below, for example one past
        // Page3, falls to default and closes the tour as completed.
        OnboardingPageStatus = OnboardingPageStatus + 1;

        var onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        switch (OnboardingPageStatus)
        {
            case OnBoardingPageStatus.Page1:
                onBoardingGuideService.ShowOnBoarding(GetOnBoardingForYourDeviceTracksActivityConfig());
                break;

            case OnBoardingPageStatus.Page2:
                onBoardingGuideService.ShowOnBoarding(GetOnBoardingForYourDeviceTracksInPreviousDaysConfig());
                break;

            case OnBoardingPageStatus.Page3:
                onBoardingGuideService.ShowOnBoarding(GetOnBoardingForViewDataByDayWeekOrMonthConfig());
                break;

            default:
                OnBoardingCloseCommandExecute(true);
                break;
        }
    }

    private OnBoardingViewConfiguration GetOnBoardingForViewDataByDayWeekOrMonthConfig()
    {
        // The cast throws InvalidCastException if the current page is not a
        // PhysicalActivityOnBoardingView, so these builders must run only while the tour page is
        // on top.
        var view = (PhysicalActivityOnBoardingView)v_NavigationService.GetCurrentPage();
        return new ViewDataByDayWeekOrMonthConfig
        {
            HighlightedViewBound = view.GetDayWeekMonthButtonDrawableArea()
        };
    }

    private OnBoardingViewConfiguration GetOnBoardingForYourDeviceTracksInPreviousDaysConfig()
    {
        var view = (PhysicalActivityOnBoardingView)v_NavigationService.GetCurrentPage();
        // The second step highlights the same time-captured area as the first step, but uses a
        // different guide configuration.
        return new HowYourDataIsCapturedConfig
        {
            HighlightedViewBound = view.GetTimeCapturedDrawableArea()
        };
    }

    private OnBoardingViewConfiguration GetOnBoardingForYourDeviceTracksActivityConfig()
    {
        var view = (PhysicalActivityOnBoardingView)v_NavigationService.GetCurrentPage();
        return new YourDeviceTracksActivityConfig
        {
            HighlightedViewBound = view.GetTimeCapturedDrawableArea()
        };
    }

    private OnBoardingViewConfiguration GetOnBoardingForYourDeviceTracksActivityConfig(int marginBottom)
    {
        var view = (PhysicalActivityOnBoardingView)v_NavigationService.GetCurrentPage();
        return new YourDeviceTracksActivityConfig
        {
            HighlightedViewBound = view.GetTimeCapturedDrawableArea()
        };
    }
}
