using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The main screen of a signed-in patient, with its home and dashboard tabs. The tab pages bind
/// to the tabs' view models that it holds; the tab given as navigation data is selected once the
/// screen is shown, and the menu gets the signed-in patient's entries.
/// </summary>
public class MainTabbedPageViewModel : ViewModelBase
{
    private MainTabbedPageTab selectedTab;

    public MainTabbedPageViewModel()
    {
        HomePageViewModel = ViewModelLocator.Resolve<HomePageViewModel>();
        DashboardPageViewModel = ViewModelLocator.Resolve<DashboardPageViewModel>();
        DashboardPageViewModel.MainTabbedPageVM = this;
    }

    public HomePageViewModel HomePageViewModel { get; }

    public DashboardPageViewModel DashboardPageViewModel { get; }

    public override async Task InitializeAsync(object navigationData)
    {
        selectedTab = navigationData is MainTabbedPageTab tab ? tab : MainTabbedPageTab.Home;
        await HomePageViewModel.InitializeAsync(null);
        await DashboardPageViewModel.InitializeAsync(null);
        await base.InitializeAsync(navigationData);
    }

    public override void OnPageAppearing(object sender, EventArgs e)
    {
        base.OnPageAppearing(sender, e);
        LoadMenu(MenuContexts.AuthorizedFull);
    }

    internal override void OnPageNavigated()
    {
        base.OnPageNavigated();
        v_NavigationService.SelectTabItem(selectedTab);
    }
}
