using System.Reflection;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Preferences;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.Views;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Navigation;

/// <summary>
/// View-model-first navigation. The window shows a MainFlyoutPage whose flyout is the menu and
/// whose detail is a navigation page of screens; modal page sheets go on top of it. The view of a
/// view model is found by name: XxxViewModel is shown by XxxView, or by XxxPage for a
/// XxxPageViewModel, compared without regard to case (a few views have names of their own). The stack of screens is kept in the
/// preferences, so that it can be restored.
/// </summary>
public class NavigationService : INavigationService
{
    private static readonly Type[] s_Types = typeof(NavigationService).Assembly.GetTypes();

    /// <summary>
    /// The views whose names do not follow their view models' names.
    /// </summary>
    private static readonly Dictionary<string, string> s_ViewNames = new Dictionary<string, string>
    {
        ["StayCloseToTransmissionPageSheetViewModel"] = "StayCloseToTransmissionScreenPageSheetView",
        ["DashboardPageOnboardingViewModel"] = "DashboardOnboardingView",
        ["TransmissionsLogViewModel"] = "TransmissionLogView",
    };
    private MainFlyoutPage _flyoutPage;

    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(NavigationService));

    public bool NeedsReinitialization { get; private set; } = true;

    public MasterMenuViewModel MenuViewModel => _flyoutPage?.Flyout.BindingContext as MasterMenuViewModel;

    public ViewModelBase CurrentPageViewModel => GetCurrentPage()?.BindingContext as ViewModelBase;

    public ViewModelBase PreviousPageViewModel => GetPreviousPage()?.BindingContext as ViewModelBase;

    private INavigation Navigation => _flyoutPage?.Detail?.Navigation;

    /// <summary>
    /// Shows the main page with the menu and the splash screen.
    /// </summary>
    public async Task InitializeAsync()
    {
        var splash = await CreatePageAsync(typeof(SplashScreenViewModel), null);
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            var menuView = new MasterMenuView { BindingContext = ViewModelLocator.Resolve<MasterMenuViewModel>() };
            _flyoutPage = new MainFlyoutPage { Flyout = menuView, Detail = new CustomNavigationView(splash) };
            var window = Microsoft.Maui.Controls.Application.Current.Windows.FirstOrDefault();
            if (window != null)
            {
                window.Page = _flyoutPage;
            }

            return Task.CompletedTask;
        });
        NeedsReinitialization = true;
    }

    public Task NavigateToAsync<TViewModel>(object parameter = null, bool isModal = false, bool sendAnalytics = true) where TViewModel : ViewModelBase
    {
        return isModal ? NavigateToModalAsync<TViewModel>(parameter) : PushAsync(typeof(TViewModel), parameter);
    }

    /// <summary>
    /// Makes the view model's page the only screen of the navigation page.
    /// </summary>
    public async Task ReInitializeAsync<TViewModel>(object parameter = null) where TViewModel : ViewModelBase
    {
        var page = await ShowAsRootAsync(typeof(TViewModel), parameter);
        if (page != null)
        {
            OnNavigated(page);
        }
    }

    public async Task RestoreNavigationStack(IEnumerable<PageData> pageStack)
    {
        var pages = pageStack?.ToList() ?? new List<PageData>();
        for (var index = 0; index < pages.Count; index++)
        {
            var viewModelType = s_Types.FirstOrDefault(type => type.Name == pages[index].Name && typeof(ViewModelBase).IsAssignableFrom(type));
            if (viewModelType == null)
            {
                Logger.Warning("Screen {Name} cannot be restored", pages[index].Name);
                return;
            }

            if (index == 0)
            {
                if (await ShowAsRootAsync(viewModelType, pages[index].NavigationData) == null)
                {
                    return;
                }
            }
            else
            {
                await PushAsync(viewModelType, pages[index].NavigationData);
            }
        }

        SaveNavigationStack();
    }

    public Task RemoveFromStackAsync()
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            if (Navigation?.NavigationStack.Count > 1)
            {
                await Navigation.PopAsync(false);
                SaveNavigationStack();
            }
        });
    }

    public Task RemoveAllExceptRootFromStackAsync()
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            await Navigation.PopToRootAsync(false);
            SaveNavigationStack();
        });
    }

    /// <summary>
    /// Goes back until the view model's screen is on top; the stack stays as it is when that
    /// screen is not on it.
    /// </summary>
    public Task RemoveUpToAsync<TViewModel>() where TViewModel : ViewModelBase
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            var stack = Navigation.NavigationStack;
            if (!stack.Any(page => page.BindingContext?.GetType() == typeof(TViewModel)))
            {
                return;
            }

            while (Navigation.NavigationStack.Count > 1 && Navigation.NavigationStack.Last().BindingContext?.GetType() != typeof(TViewModel))
            {
                await Navigation.PopAsync(false);
            }

            SaveNavigationStack();
        });
    }

    public void HideMenu(bool val)
    {
        if (_flyoutPage != null)
        {
            _flyoutPage.IsPresented = !val;
        }
    }

    public bool IsMenuOpen()
    {
        return _flyoutPage?.IsPresented == true;
    }

    /// <summary>
    /// The page on top; of a tabbed page, its selected tab.
    /// </summary>
    public Page GetCurrentPage()
    {
        var page = Navigation?.ModalStack.LastOrDefault() ?? Navigation?.NavigationStack.LastOrDefault();
        return page is TabbedPage tabbedPage ? tabbedPage.CurrentPage : page;
    }

    /// <summary>
    /// The page under the current one: under a page sheet, the sheet or screen it covers.
    /// </summary>
    public Page GetPreviousPage()
    {
        var stack = Navigation?.ModalStack.Count > 0 ? Navigation.NavigationStack.Concat(Navigation.ModalStack).ToList() : Navigation?.NavigationStack;
        return stack?.Count > 1 ? stack[stack.Count - 2] : null;
    }

    public bool IsCurrentPageViewModel(ViewModelBase viewModel)
    {
        return viewModel != null && ReferenceEquals(CurrentPageViewModel, viewModel);
    }

    /// <summary>
    /// The view of a view model for showing inside another page, such as a popup.
    /// </summary>
    public ContentView NavigateToView<TViewModel>(object parameter, ErrorCodeContainer errorCode = null) where TViewModel : ViewModelBase
    {
        var viewModel = ViewModelLocator.Resolve<TViewModel>();
        if (CreateView(typeof(TViewModel)) is not ContentView view)
        {
            Logger.Error("No view shows {ViewModel}", typeof(TViewModel).Name);
            return null;
        }

        view.BindingContext = viewModel;
        _ = viewModel?.InitializeAsync(errorCode ?? parameter);
        return view;
    }

    /// <summary>
    /// Selects a tab of the main tabbed page when it is the screen shown.
    /// </summary>
    public void SelectTabItem(MainTabbedPageTab tab)
    {
        if (Navigation?.NavigationStack.FirstOrDefault() is TabbedPage tabbedPage && (int)tab < tabbedPage.Children.Count)
        {
            tabbedPage.CurrentPage = tabbedPage.Children[(int)tab];
        }
    }

    public async Task NavigateToModalAsync<TViewModel>(object parameter, Action<PopupButtonId> callBackAction = null) where TViewModel : ViewModelBase
    {
        var page = await CreatePageAsync(typeof(TViewModel), parameter);
        if (page == null)
        {
            return;
        }

        if (callBackAction != null && page.BindingContext is ViewModelBase viewModel)
        {
            // The sheet's view model reports the button that closed it; the callback hears of it.
            viewModel.PopupButtonHandler = callBackAction;
        }

        await MainThread.InvokeOnMainThreadAsync(() => Navigation.PushModalAsync(page, false));
        OnNavigated(page);
    }

    public bool IsModalExistsInStack(Type type)
    {
        return Navigation?.ModalStack.Any(page => page.BindingContext?.GetType() == type) == true;
    }

    public ViewModelBase GetCurrentModal()
    {
        return Navigation?.ModalStack.LastOrDefault()?.BindingContext as ViewModelBase;
    }

    public bool CheckOpenedModal()
    {
        return Navigation?.ModalStack.Count > 0;
    }

    public void CloseModal()
    {
        _ = CloseModalAsync();
    }

    /// <summary>
    /// Used when the app goes to the background: the page sheets are closed.
    /// </summary>
    public void CloseModalOnBackground()
    {
        _ = CloseAllModalAsync();
    }

    public Task CloseModalAsync()
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            if (Navigation?.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync(false);
            }
        });
    }

    public Task CloseAllModalAsync()
    {
        return MainThread.InvokeOnMainThreadAsync(async () =>
        {
            while (Navigation?.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync(false);
            }
        });
    }

    /// <summary>
    /// Makes the view model's page the only screen of the navigation page; null when no page shows
    /// that view model.
    /// </summary>
    private async Task<Page> ShowAsRootAsync(Type viewModelType, object parameter)
    {
        var page = await CreatePageAsync(viewModelType, parameter);
        if (page == null)
        {
            return null;
        }

        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            // The screens that go, go with the popups shown on them.
            ViewModelLocator.Resolve<IPopUpService>().RemoveAllPopup();
            _flyoutPage.Detail = new CustomNavigationView(page);
            return Task.CompletedTask;
        });
        NeedsReinitialization = false;
        return page;
    }

    private async Task PushAsync(Type viewModelType, object parameter)
    {
        var page = await CreatePageAsync(viewModelType, parameter);
        if (page == null)
        {
            return;
        }

        await MainThread.InvokeOnMainThreadAsync(() => Navigation.PushAsync(page, false));
        SaveNavigationStack();
        OnNavigated(page);
    }

    /// <summary>
    /// The page's view model hears when its page appears and disappears.
    /// </summary>
    internal static void TellViewModelOfAppearing(Page page)
    {
        page.Appearing += (sender, args) =>
        {
            (page.BindingContext as ViewModelBase)?.OnPageAppearing(sender, args);
            (page.BindingContext as ViewModelBase)?.OnPageAppeared();
        };
        page.Disappearing += (sender, args) => (page.BindingContext as ViewModelBase)?.OnPageDisappearing(sender, args);
    }

    /// <summary>
    /// The page of the view model, with its view model bound and initialised with the parameter;
    /// null when no page shows that view model.
    /// </summary>
    private async Task<Page> CreatePageAsync(Type viewModelType, object parameter)
    {
        var viewModel = (ViewModelBase)typeof(ViewModelLocator).GetMethod(nameof(ViewModelLocator.Resolve)).MakeGenericMethod(viewModelType).Invoke(null, null);
        Page page = null;
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            page = CreateView(viewModelType) as Page;
            if (page != null)
            {
                page.BindingContext = viewModel;
                TellViewModelOfAppearing(page);
            }

            return Task.CompletedTask;
        });
        if (page == null)
        {
            Logger.Error("No page shows {ViewModel}", viewModelType.Name);
            return null;
        }

        if (viewModel != null)
        {
            await viewModel.InitializeAsync(parameter);
        }

        return page;
    }

    private static object CreateView(Type viewModelType)
    {
        var name = viewModelType.Name.Substring(0, viewModelType.Name.Length - "ViewModel".Length);
        var candidates = s_ViewNames.TryGetValue(viewModelType.Name, out var viewName) ? new[] { viewName } : name.EndsWith("Page", StringComparison.Ordinal) ? new[] { name } : new[] { name + "View", name + "Page" };
        var viewType = s_Types.FirstOrDefault(type => candidates.Any(candidate => string.Equals(type.Name, candidate, StringComparison.OrdinalIgnoreCase))
                                                      && typeof(VisualElement).IsAssignableFrom(type) && !type.IsAbstract);
        return viewType == null ? null : Activator.CreateInstance(viewType);
    }

    private void OnNavigated(Page page)
    {
        (page.BindingContext as ViewModelBase)?.OnPageNavigated();
    }

    /// <summary>
    /// Keeps the stack of screens with the navigation data that can be kept: texts and values (a
    /// screen given a callback, as the walkthroughs are, is kept without it).
    /// </summary>
    private void SaveNavigationStack()
    {
        var stack = Navigation?.NavigationStack.Select(page => new PageData
        {
            Name = page.BindingContext?.GetType().Name ?? string.Empty,
            NavigationData = (page.BindingContext as ViewModelBase)?.CurrentVMNavigationData is var data && (data is string || data?.GetType().IsValueType == true) ? data : null,
        }).ToList();
        ViewModelLocator.Resolve<IPellaRelPreferences>()?.Set(PreferenceConstants.NavigationStackKey, JsonConvert.SerializeObject(stack));
    }
}
