/*
 * Drives the onboarding version of the dashboard: it fills the page with tiles from the feature
 * configuration and walks the user through a sequence of guide overlays. LoadDashboardItems turns
 * configured navigation items into button infos, and the DashboardButtons setter regroups them
 * into rows of two for DashboardButtonList. Each time the page appears, the tiles are reloaded
 * and, after a delay and only when no modal is open, HandleOnboarding starts the guide.
 * OnboardingPageStatus, inherited from the base view model, is the shared step counter: the got-it
 * commands advance or set it, PresentOnBoardingOverlay picks the overlay from it, and any value
 * without an overlay closes onboarding, marks the dashboard workflow completed and removes this
 * page from the navigation stack.
 */
using System.Collections.ObjectModel;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using static Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.Dashboard;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models;
using Pelvitix.PellaRel.Application.Core.Views.Tabs;
using static Pelvitix.PellaRel.Application.Core.ViewModels.Tabs.DashboardPageViewModel;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

public class DashboardPageOnboardingViewModel : ViewModelBase
{
    /// <summary>
    /// Flat list of tiles in display order; DashboardButtonList is rebuilt from it whenever it is
    /// set.
    /// </summary>
    private List<DashboardButtonInfo> dashboardButtons;

    private readonly IOnboardingStatusProvider _onboardingStatusProvider;

    private MainTabbedPageViewModel _mainTabbedPageVM;

    /// <summary>
    /// One entry per row: left tile, right tile (null when the row has only one), and a flag that
    /// is true when another row follows.
    /// </summary>
    private ObservableCollection<Tuple<DashboardButtonInfo, DashboardButtonInfo, bool>> dashboardbuttonList;

    private static ILogger _log
    {
        // A context-tagged logger is created on every access rather than cached.
        get => Log.Logger.ForContext(nameof(DashboardPageOnboardingViewModel), false);
    }
    public ObservableCollection<Tuple<DashboardButtonInfo, DashboardButtonInfo, bool>> DashboardButtonList
    {
        get => dashboardbuttonList;
        set
        {
            SetProperty(ref dashboardbuttonList, value);
        }
    }

    public MainTabbedPageViewModel MainTabbedPageVM
    {
        get => _mainTabbedPageVM;
        set
        {
            SetProperty(ref _mainTabbedPageVM, value);
        }
    }

    public List<DashboardButtonInfo> DashboardButtons
    {
        get => dashboardButtons;
        set
        {
            ObservableCollection<Tuple<DashboardButtonInfo, DashboardButtonInfo, bool>> tupleButtons = new ObservableCollection<Tuple<DashboardButtonInfo, DashboardButtonInfo, bool>>();

            SetProperty(ref dashboardButtons, value);
            // Steps by two. With 5 buttons: index 0 gives (b0, b1, true), index 2 gives (b2, b3,
            // true), index 4 gives (b4, null, false), since the flag tests Count > index + 2.
            for (int buttonIndex = 0; buttonIndex <= dashboardButtons.Count - 1; buttonIndex = buttonIndex + 2)
            {
                tupleButtons.Add(Tuple.Create(dashboardButtons[buttonIndex], dashboardButtons.Count > buttonIndex + 1 ? dashboardButtons[buttonIndex + 1] : null, dashboardButtons.Count > buttonIndex + 2));
            }
            // A new collection is assigned instead of editing the old one, so bindings receive one
            // property change rather than per-item changes.
            DashboardButtonList = tupleButtons;
        }
    }

    public DashboardPageOnboardingViewModel()
    {
        // Starting with empty collections lets the first LoadDashboardItems call compare against
        // an empty list instead of null.
        dashboardButtons = new List<DashboardButtonInfo>();
        dashboardbuttonList = new ObservableCollection<Tuple<DashboardButtonInfo, DashboardButtonInfo, bool>>();
        _onboardingStatusProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
        RegisterBackButton(BackButtonCommand);
    }

    public override Task InitializeAsync(object navigationData)
    {
        // The navigation parameter must be the tabbed page view model; any other type throws on
        // this cast.
        MainTabbedPageVM = (MainTabbedPageViewModel)navigationData;
        return base.InitializeAsync(navigationData);
    }

    public override void OnPageAppearing(object sender, EventArgs e)
    {
        // Tiles are refreshed on every appearance, not only on first load.
        LoadDashboardItems();
        // Runs off the UI thread and passes a 500 ms delay to WaitAndExecute; the guide is skipped
        // when a modal page is showing at that point.
        Task.Run(() => WaitAndExecute(TimeSpan.FromMilliseconds(500), () =>
        {
            if (v_NavigationService.GetCurrentModal() == null)
            {
                HandleOnboarding();
            }
        }));
    }

    internal void HandleOnboarding()
    {
        // Only a guide that has not started is begun, so repeated appearances don't restart it.
        if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                // Resetting to PageClose and then calling the got-it command increments to the
                // next enum value, which PresentOnBoardingOverlay matches to choose the first
                // overlay.
                OnboardingPageStatus = OnBoardingPageStatus.PageClose;
                OnBoardingGotItCommandExecute();
                // The status moves to InProgress only if this page is still current; if the user
                // has navigated away, it stays NotStarted and the guide is tried again on the next
                // appearance.
                if (v_NavigationService.CurrentPageViewModel is DashboardPageOnboardingViewModel)
                {
                    v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
                }
            });
        }
    }

    public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
    {
        ViewModelLocator.Resolve<IOnBoardingGuideService>().CloseOnBoarding(isCompleted);
        // Closing, whether finished or cancelled, records the dashboard workflow as completed.
        _onboardingStatusProvider.SetOnboardingStatus(OnboardingWorkflow.DashboardScreen, OnboardingStatus.Completed);
        OnboardingPageStatus = OnBoardingPageStatus.PageClose;

        // Page removal is awaited on the main thread; the caller returns before it finishes.
        v_CrossPlatformService.InvokeOnMainThread(async () =>
        {
            await v_NavigationService.RemoveFromStackAsync();
        });
    }

    public override void OnBoardingGotItCommandExecute()
    {
        // Relies on the declared order of OnBoardingPageStatus values to reach the next step.
        OnboardingPageStatus++;
        PresentOnBoardingOverlay();
    }

    public override void GoBack()
    {
        // Leaving with back counts as finishing the guide, so it is closed as completed before
        // normal back navigation.
        OnBoardingCloseCommandExecute(true);
        base.GoBack();
    }

    private void PresentOnBoardingOverlay()
    {
        IOnBoardingGuideService onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        switch (OnboardingPageStatus)
        {
            case OnBoardingPageStatus.Page1:
                PresentSendATransmissionOverlay();
                break;
            case OnBoardingPageStatus.Page2:
                onBoardingGuideService.ShowOnBoarding(new ExploreTheFeaturesConfig());
                break;
            // Any step beyond the known overlays, including PageClose, ends onboarding.
            default:
                OnBoardingCloseCommandExecute(true);
                break;
        }
    }

    private void PresentSendATransmissionOverlay()
    {
        IOnBoardingGuideService onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        OnBoardingViewConfiguration settings = new SendATransmissionConfig();
        // The highlight needs the on-screen tile bounds, so this overlay is shown only when the
        // current page is the onboarding dashboard view; otherwise no overlay appears for this
        // step.
        if (v_NavigationService.GetCurrentPage() is DashboardOnboardingView dashboardOnboardingView)
        {
            settings.HighlightedViewBound = dashboardOnboardingView.GetHighlightTileArea(FeatureIdentifier.SendATransmission);
            onBoardingGuideService.ShowOnBoarding(settings);
        }
    }

    internal void LoadDashboardItems()
    {
        var flexParams = GetFlexConfigurationParameters();
        List<NavigationItem> dashboardItems = v_FeatureConfigurationService.GetDashboardItems(flexParams);
        if (dashboardItems != null)
        {
            List<DashboardButtonInfo> dashboardItemButtonInfos = DashboardItemsToButtonInfos(dashboardItems);
            // When the converted tiles match the current ones element by element, the rows are
            // left untouched; a null result from the service also leaves them as they are.
            if (DashboardButtons.SequenceEqual(dashboardItemButtonInfos))
            {
                _log.Debug("Dashboard Items are null");
                return;
            }
            _log.Information("Dashboard buttons ids : {Items}", string.Join(",", dashboardItemButtonInfos.Select(d => d.Id.ToString())));
            DashboardButtons = dashboardItemButtonInfos;
        }
    }

    internal static List<DashboardButtonInfo> DashboardItemsToButtonInfos(IEnumerable<NavigationItem> navigationItems)
    {
        List<DashboardButtonInfo> items = new List<DashboardButtonInfo>();

        foreach (NavigationItem navigationItem in navigationItems)
        {
            DashboardButtonInfo dashboardButtonInfo = NavigationItemToDashboardButtonInfo(navigationItem);
            // Items mapped to null are dropped, so the result can be shorter than the input.
            if (dashboardButtonInfo != null)
            {
                items.Add(dashboardButtonInfo);
            }
        }
        return items;
    }

    internal FlexConfigurationParameters GetFlexConfigurationParameters()
    {
        var flexParams = v_FeatureConfigurationService.GetFeatureConfigurationParameters();
        return flexParams;
    }

    private static DashboardButtonInfo NavigationItemToDashboardButtonInfo(NavigationItem navigationItem)
    {
        if (navigationItem.ID == FeatureIdentifier.ClearBGM)
        {
            // ClearBGM keeps its slot as a default-valued button, which still occupies a tile
            // position in the row pairing.
            return new DashboardButtonInfo();
        }
        // Sync items never appear as dashboard tiles.
        if (navigationItem.ID == FeatureIdentifier.SyncDevice || navigationItem.ID == FeatureIdentifier.SyncSensor)
        {
            return null;
        }

        string iconElement = navigationItem.IconPath;
        // Keeps the text before the first dot, for example "home.png" becomes "home"; a path
        // without a dot is used whole.
        iconElement = iconElement.Split('.')[0];
        bool isBadgeVisible = false;

        return new DashboardButtonInfo()
        {
            Id = navigationItem.ID,
            IconResource = navigationItem.IconPath,
            Text = navigationItem.TextKey.Localize(),
            IsEnabled = true,
            ImageAutomationId = iconElement,
            TextAutomationId = navigationItem.TextKey,
            IsBadgeVisible = isBadgeVisible,
        };
    }

    protected override void HandleFailedPlatformStatusList(AppNotification appNotification, Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume = false)
    {
        // Only the resume path is handled here; all other calls go to the base implementation and
        // return.
        if (isResume)
        {
            isPlatformCheckFinish = true;
        }
        else
        {
            base.HandleFailedPlatformStatusList(appNotification, action, excludedPlatformCheckList, isResume);
            return;
        }

        // The push prompt applies only on Android, on the first launch after an app update, and
        // only if push permission has not been requested before.
        if (v_CrossPlatformService.GetMobilePlatform().Equals(MobilePlatform.Android) && v_PellaRelUser.UserAccountState.IsAppLaunchedAfterAppUpdate && !v_PellaRelUser.UserAccountState.PushPermissionRequested)
        {
            if (appNotification.PlatformStatusCheckResult?.IsPushNotificationEnabled == PlatfomStatuses.Disabled && v_PopUpService != null)
            {
                v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    // The popup is raised on the main thread; its button callback registers for
                    // push only when the notifications action reports success.
                    v_PopUpService.GeneratePopUp(PopUpNames.NotificationsRequiredPopup, null, async (buttonId) =>
                    {
                        if (await ExecuteNotificationsRequiredPopupAction())
                        {
                            ApplicationContainer.Resolve<IPlatformService>().RegisterPush();
                        }
                        // The request is recorded whatever the outcome, so the popup is not shown
                        // again.
                        await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
                    }, null);
                });
            }
        }
    }

    public override void OnBoardingGotItCommandExecute(int value)
    {
        // Jumps straight to the given step instead of advancing by one; the integer is cast to the
        // enum unchecked.
        OnboardingPageStatus = (OnBoardingPageStatus)value;
        PresentOnBoardingOverlay();
    }
}
