using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The main screen of a signed-in patient, with its home and dashboard tabs. The tab pages bind
/// to the tabs' view models that it holds; the tab given as navigation data is selected once the
/// screen is shown, and the menu gets the signed-in patient's entries. The home's banner tells of
/// the most pressing unread messages, and opens the inbox.
/// </summary>
public class MainTabbedPageViewModel : ViewModelBase
{
    private readonly IPatientMessageAggregateService patientMessageAggregateService;
    private readonly IDisposable unreadMessageCountSubscription;
    private MainTabbedPageTab selectedTab;
    private bool isBannerVisible;
    private HomeScreenBanners bannerType;
    private string bannerTitle;
    private string bannerBody;

    public MainTabbedPageViewModel()
    {
        HomePageViewModel = ViewModelLocator.Resolve<HomePageViewModel>();
        DashboardPageViewModel = ViewModelLocator.Resolve<DashboardPageViewModel>();
        DashboardPageViewModel.MainTabbedPageVM = this;
        patientMessageAggregateService = ViewModelLocator.Resolve<IPatientMessageAggregateService>();
        unreadMessageCountSubscription = patientMessageAggregateService?.UnreadMessageCount.Subscribe(_ => v_CrossPlatformService.InvokeOnMainThread(UpdateMessageBanner));
    }

    public bool IsBannerVisible
    {
        get => isBannerVisible;
        set => SetProperty(ref isBannerVisible, value);
    }

    public HomeScreenBanners BannerType
    {
        get => bannerType;
        set => SetProperty(ref bannerType, value);
    }

    public string BannerTitle
    {
        get => bannerTitle;
        set => SetProperty(ref bannerTitle, value);
    }

    public string BannerBody
    {
        get => bannerBody;
        set => SetProperty(ref bannerBody, value);
    }

    public ICommand BannerTappedCommand => new Command(async () => await v_NavigationService.NavigateToAsync<MessagesInboxViewModel>());

    public HomePageViewModel HomePageViewModel { get; }

    public DashboardPageViewModel DashboardPageViewModel { get; }

    public override async Task InitializeAsync(object navigationData)
    {
        selectedTab = navigationData is MainTabbedPageTab tab ? tab : MainTabbedPageTab.Home;
        await base.InitializeAsync(navigationData);
    }

    public override void OnPageAppearing(object sender, EventArgs e)
    {
        base.OnPageAppearing(sender, e);
        LoadMenu(MenuContexts.AuthorizedFull);
        UpdateMessageBanner();
    }

    internal override void OnPageNavigated()
    {
        base.OnPageNavigated();
        v_NavigationService.SelectTabItem(selectedTab);
    }

    /// <summary>
    /// An unread urgent message comes before an unread important one: the banner gives its urgency
    /// and the title of the newest such message; with neither, no banner shows.
    /// </summary>
    internal void UpdateMessageBanner()
    {
        var urgency = patientMessageAggregateService.GetPrioritiesForBannerToDisplay();
        IsBannerVisible = urgency != MessageUrgency.Informational;
        if (IsBannerVisible)
        {
            BannerType = urgency == MessageUrgency.Urgent ? HomeScreenBanners.UrgentMessage : HomeScreenBanners.ImportantMessage;
            BannerTitle = patientMessageAggregateService.GetLocalizedKeyForUrgency(urgency).Localize();
            BannerBody = patientMessageAggregateService.GetMessages().Where(message => !message.IsRead && message.Urgency == urgency).OrderByDescending(message => message.CreatedOn).FirstOrDefault()?.Title?.Value;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            unreadMessageCountSubscription?.Dispose();
        }

        base.Dispose(disposing);
    }
}
