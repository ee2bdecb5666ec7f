/*
 * Navigation contract driven by view models. Callers name a target by its ViewModelBase type
 * rather than by a page, and may pass an optional parameter. The service exposes the current and
 * previous view models, a modal stack, a side menu and the main tabs. A page stack can also be
 * rebuilt from saved PageData.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Preferences;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Navigation;

public interface INavigationService
{
    ViewModelBase PreviousPageViewModel { get; }
    ViewModelBase CurrentPageViewModel { get; }

    bool NeedsReinitialization { get; }

    Task InitializeAsync();
    Task RestoreNavigationStack(IEnumerable<PageData> pageStack);
    /// <summary>
    /// With isModal defaulting to false and sendAnalytics to true, a bare call pushes a normal page
    /// with analytics left on.
    /// </summary>
    Task NavigateToAsync<TViewModel>(object parameter = null, bool isModal = false, bool sendAnalytics = true) 
        where TViewModel : ViewModelBase;
    Task RemoveFromStackAsync();
    Task RemoveAllExceptRootFromStackAsync();
    Task RemoveUpToAsync<TViewModel>() where TViewModel : ViewModelBase;
    Task ReInitializeAsync<TViewModel>(object parameter = null) where TViewModel : ViewModelBase;
    void HideMenu(bool val);
    Page GetCurrentPage();
    /// <summary>
    /// Unlike the Task-returning navigation methods, this one synchronously returns a ContentView
    /// for the view model and optionally takes an error code container.
    /// </summary>
    ContentView NavigateToView<TViewModel>(object parameter, ErrorCodeContainer errorCode = null)
        where TViewModel : ViewModelBase;
    bool IsCurrentPageViewModel(ViewModelBase viewModel);
    bool IsMenuOpen();

    void SelectTabItem(MainTabbedPageTab tab);
    Page GetPreviousPage();

    MasterMenuViewModel MenuViewModel { get; }
    void CloseModal();
    void CloseModalOnBackground();
    bool CheckOpenedModal();
    ViewModelBase GetCurrentModal();
    bool IsModalExistsInStack(Type type);
    /// <summary>
    /// The optional callback takes a PopupButtonId, the same button enum that IPopUpService uses
    /// for its pop-up actions.
    /// </summary>
    Task NavigateToModalAsync<TViewModel>(object parameter = null, Action<PopupButtonId> callBackAction = null) where TViewModel : ViewModelBase;
    Task CloseModalAsync();
    Task CloseAllModalAsync();
}
