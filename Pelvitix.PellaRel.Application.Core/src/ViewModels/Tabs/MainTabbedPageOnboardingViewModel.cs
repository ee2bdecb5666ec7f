using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.Tabs;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The main screen's walkthrough: it highlights in turn the menu, the connection status, the
/// active status, the last communication, tell me more and the tabs. Once closed it is not shown
/// again, and the home screen's onboarding handler hears how it ended.
/// </summary>
public class MainTabbedPageOnboardingViewModel : ViewModelBase
{
    private EventHandler<bool> popupResultsHandler;

    /// <summary>
    /// The navigation data holds, first, the handler that hears how the walkthrough ended.
    /// </summary>
    public override Task InitializeAsync(object navigationData)
    {
        popupResultsHandler = (navigationData as object[])?.FirstOrDefault() as EventHandler<bool>;
        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// The page has its size: the walkthrough starts, once.
    /// </summary>
    internal void HandleSizeAllocation()
    {
        if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
        {
            v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            OnBoardingGotItCommandExecute();
        }
    }

    public override void OnBoardingGotItCommandExecute()
    {
        OnboardingPageStatus++;
        if (v_NavigationService.GetCurrentPage() is not MainTabbedPageOnboardingView view)
        {
            return;
        }

        Rect? area = null;
        switch (OnboardingPageStatus)
        {
            case OnBoardingPageStatus.Page1:
                area = view.GetProfileMenuArea();
                break;
            case OnBoardingPageStatus.Page2:
                area = view.GetConnectionStatusArea();
                break;
            case OnBoardingPageStatus.Page3:
                area = view.GetRectangularAreaOfActiveLabelContent();
                break;
            case OnBoardingPageStatus.Page4:
                area = view.GetRectangularAreaOfLastCommunicationContent();
                break;
            case OnBoardingPageStatus.Page5:
                area = view.GetRectangularAreaOfTellMeMoreLabelContent();
                break;
            case OnBoardingPageStatus.Page6:
                area = view.GetTabNavigationArea();
                break;
        }
        if (area.HasValue)
        {
            ViewModelLocator.Resolve<IOnBoardingGuideService>().ShowOnBoarding(new OnBoardingViewConfiguration { HighlightedViewBound = area.Value });
        }
        else
        {
            OnBoardingCloseCommandExecute(true);
        }
    }

    public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
    {
        ViewModelLocator.Resolve<IOnBoardingGuideService>().CloseOnBoarding(isCompleted);
        ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.HomeScreen, OnboardingStatus.Completed);
        OnboardingPageStatus = OnBoardingPageStatus.PageClose;
        _ = v_NavigationService.RemoveFromStackAsync();
        popupResultsHandler?.Invoke(this, isCompleted);
    }

    public override void GoBack()
    {
        OnBoardingCloseCommandExecute(true);
    }
}
