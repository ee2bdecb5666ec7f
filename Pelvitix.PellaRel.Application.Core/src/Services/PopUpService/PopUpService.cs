/*
 * Keeps a stack of what is shown over the current page: popups, the busy indicator and onboarding.
 * It creates popup views and their view models by reflection from the popup name. `Show` wraps the
 * page content once in a marked grid and adds each view above it. `Remove` takes views out of that
 * grid. Both keep the stack and the ModalsVisibilityChanged event in step. Tooltips are tracked
 * separately, as labels placed into a named container of the current page.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.PopUp;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.Base;
using Pelvitix.PellaRel.Application.Core.Views.PopUp.SignUp;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

/// <summary>
/// Shows popups, tooltips and the onboarding overlay on top of the current page. The popup of a
/// name is found by name among the popup views (NetworkConnectivityPopUp is shown by
/// NetworkConnectivityPopUpView, SignInWaitingPopUp by SignInWaitingView), and so is its view
/// model; a view that is no PopUpBase shows as it is. The page's content is put in a grid, whose
/// upper layers hold what is shown over it.
/// </summary>
public class PopUpService : IPopUpService
{
    /// <summary>
    /// Marks the grid that wraps a page's content, so `Show` can tell whether the page has already
    /// been wrapped.
    /// </summary>
    private const string OverlayClassId = "PopUpOverlay";
    /// <summary>
    /// Every type of the assembly is read once, when the class is first used. All view and
    /// view-model lookups search this array by name.
    /// </summary>
    private static readonly Type[] s_Types = typeof(PopUpService).Assembly.GetTypes();
    /// <summary>
    /// Shown items in the order they were shown; the last one is the topmost. Each entry keeps its
    /// page so items left on earlier pages can be removed. Onboarding entries live here too.
    /// </summary>
    private readonly List<(PopUpNames Name, View View, Page Page)> _popUps = new List<(PopUpNames, View, Page)>();
    /// <summary>
    /// Tooltip labels keyed by UniqueId. There is at most one label per id.
    /// </summary>
    private readonly Dictionary<string, View> _toolTips = new Dictionary<string, View>();

    /// <summary>
    /// The popups whose views are named otherwise than the popup.
    /// </summary>
    private static readonly Dictionary<PopUpNames, string> s_ViewNames = new Dictionary<PopUpNames, string>
    {
        [PopUpNames.SelectSymptomDeleteWarning] = nameof(SelectSymptomDeletePopUpView),
        [PopUpNames.NavigateToSelectSymptomPopUp] = nameof(SymptomJournalPopUpView),
        [PopUpNames.SymptomSummaryDeletePopup] = nameof(SymptomSummaryPopUpView),
        [PopUpNames.SymptomSavedConfirmation] = nameof(AddSymptomDetailPopUpView),
        [PopUpNames.WeightRangeLbsPopUp] = "WeightAllowableRangeLbsPopUpView",
        [PopUpNames.WeightRangeKgsPopUp] = "WeightAllowableRangeKgsPopUpView",
        [PopUpNames.DiastolicAndSystolicRangePopUp] = "SystolicAndDiastolicConditionPopUpView",
        [PopUpNames.EducationContentUnavailable] = "EducationContentNotAvailableView",
        [PopUpNames.ConnectedStatusPopUp] = "ConnectedInformationPopUpView",
        [PopUpNames.SignUpDeviceSerialNumberIsInvalidPopUp] = nameof(SignUpDeviceSerialNumberInvalidPopUpView),
        [PopUpNames.EmergencyStatement] = "SymptomRecordingEmergencyStatementPopUpView",
        [PopUpNames.CancelSymptomRecordingPopUp] = "SymptomRecordingCancelPopUpView",
        [PopUpNames.PrimaryMobileDeviceConfirmation] = "SymptomRecordingConfirmPrimaryDevicePopUpView",
    };

    /// <summary>
    /// The contextual logger is built anew on each access.
    /// </summary>
    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(PopUpService));

    /// <summary>
    /// Fires with true when the stack goes from empty to one item, and with false when the last
    /// item leaves.
    /// </summary>
    public EventHandler<bool> ModalsVisibilityChanged { get; set; }

    public void GeneratePopUp(PopUpNames popUpName, object parameter = null, Action<PopupButtonId> popupAction = null, ErrorCodeContainer errorCode = null)
    {
        // Strips both spellings of the suffix: "SignInWaitingPopUp" becomes "SignInWaiting".
        var baseName = popUpName.ToString().Replace("PopUp", string.Empty).Replace("Popup", string.Empty);
        // Names listed in s_ViewNames take only their mapped name. Otherwise SignInWaitingPopUp
        // tries "SignInWaitingPopUpView", "SignInWaitingPopUpView", "SignInWaitingPopupView" and
        // "SignInWaitingView".
        var candidates = s_ViewNames.TryGetValue(popUpName, out var viewName) ? new[] { viewName } : new[] { popUpName + "View", baseName + "PopUpView", baseName + "PopupView", baseName + "View" };
        // Takes the first concrete ContentView whose name matches any candidate, ignoring case.
        // When several match, the order of GetTypes decides.
        var viewType = s_Types.FirstOrDefault(type => typeof(ContentView).IsAssignableFrom(type) && !type.IsAbstract && candidates.Contains(type.Name, StringComparer.OrdinalIgnoreCase));
        if (viewType == null)
        {
            Logger.Warning("No popup view shows {PopUp}", popUpName);
            return;
        }

        if (!typeof(PopUpBase).IsAssignableFrom(viewType))
        {
            // A plain view, such as the busy indicator, shows as it is.
            Show(popUpName, (View)Activator.CreateInstance(viewType));
            return;
        }

        // Swaps the trailing "View" for "ViewModel": NetworkConnectivityPopUpView looks for
        // NetworkConnectivityPopUpViewModel, again ignoring case.
        var viewModelName = viewType.Name.Substring(0, viewType.Name.Length - "View".Length) + "ViewModel";
        var viewModelType = s_Types.FirstOrDefault(type => typeof(ViewModelBase).IsAssignableFrom(type) && string.Equals(type.Name, viewModelName, StringComparison.OrdinalIgnoreCase));
        // The view model needs a parameterless constructor. When none is found, the popup is
        // rendered with a null view model.
        var viewModel = viewModelType == null ? null : (ViewModelBase)Activator.CreateInstance(viewModelType);
        var view = (PopUpBase)Activator.CreateInstance(viewType);
        if (viewModel != null)
        {
            viewModel.PopupButtonHandler = popupAction;
            // Initialization is not awaited, so the popup shows while it runs. Here the parameter
            // wins over the error code, while the description below prefers the error code.
            _ = viewModel.InitializeAsync(parameter ?? errorCode);
        }

        // Any button first closes every shown popup of this name and only then runs the caller's
        // action, so the action sees the popup gone.
        view.Render(popUpName, view.GetDescription((object)errorCode ?? parameter), viewModel, buttonId =>
        {
            ClosePopUp(popUpName);
            popupAction?.Invoke(buttonId);
        });
        Show(popUpName, view);
    }

    public void ClosePopUp()
    {
        // Takes the topmost item that is not onboarding. When there is none, the default tuple has
        // a null View and nothing is removed.
        var popUp = _popUps.LastOrDefault(p => p.Name != PopUpNames.OnBoarding);
        if (popUp.View != null)
        {
            Remove(popUp);
        }
    }

    public void ClosePopUp(PopUpNames popUp)
    {
        // The matches are copied because `Remove` changes the list being walked. Every shown
        // instance of the name closes.
        foreach (var shown in _popUps.Where(p => p.Name == popUp).ToList())
        {
            Remove(shown);
        }
    }

    public bool IsCurrentPopUpIsAutoClosePopUp()
    {
        // Looks only at the topmost item, which may be onboarding. An empty stack gives a null
        // View and so false.
        return _popUps.LastOrDefault().View is PopUpBase { IsAutoClose: true };
    }

    public bool IsPopUpVisible()
    {
        // Unlike IsAnyPopUpVisible, onboarding does not count here.
        return _popUps.Any(p => p.Name != PopUpNames.OnBoarding);
    }

    public bool IsAnyPopUpVisible()
    {
        return _popUps.Count > 0;
    }

    public PopUpNames GetCurrentPopup()
    {
        // The topmost name, which can be OnBoarding.
        return _popUps.Count > 0 ? _popUps[^1].Name : PopUpNames.None;
    }

    public void ClosePopUpFromPreviousPage()
    {
        // Without a navigation service or a current page, this is null, and every item whose page
        // is not null is removed.
        var currentPage = ViewModelLocator.Resolve<INavigationService>()?.GetCurrentPage();
        foreach (var popUp in _popUps.Where(p => p.Page != currentPage).ToList())
        {
            Remove(popUp);
        }
    }

    public void RemoveAllPopup()
    {
        foreach (var popUp in _popUps.ToList())
        {
            Remove(popUp);
        }
    }

    /// <summary>
    /// Shows the tooltip's message at its point in the container named by its class id.
    /// </summary>
    public void AddOrUpdateToolTip(ToolTip toolTip)
    {
        // Dismissing first means showing the same id again replaces its label instead of adding a
        // second one.
        DismissToolTip(toolTip);
        // Searches the current page's logical tree. The match must be a Layout, or the tooltip is
        // skipped.
        var container = FindByClassId(ViewModelLocator.Resolve<INavigationService>()?.GetCurrentPage(), toolTip.ToolTipContainerClassId) as Layout;
        if (container == null)
        {
            Logger.Warning("No container {ClassId} for the tooltip {Id}", toolTip.ToolTipContainerClassId, toolTip.UniqueId);
            return;
        }

        // StyleId carries the tooltip id. The point is applied as a translation within the
        // container.
        var label = new Label { Text = toolTip.Message, AutomationId = toolTip.AutomationId, StyleId = toolTip.UniqueId, TranslationX = toolTip.Point.X, TranslationY = toolTip.Point.Y };
        container.Add(label);
        _toolTips[toolTip.UniqueId] = label;
    }

    public bool DismissToolTip(ToolTip toolTip)
    {
        // An unknown id returns false and removes nothing.
        if (!_toolTips.Remove(toolTip.UniqueId, out var view))
        {
            return false;
        }

        (view.Parent as Layout)?.Remove(view);
        return true;
    }

    public void GenerateOnBoarding(ContentView onBoardingView)
    {
        Show(PopUpNames.OnBoarding, onBoardingView);
    }

    public OnBoardingControl GetCurrentOnboardingPopUp()
    {
        var currentPage = ViewModelLocator.Resolve<INavigationService>()?.GetCurrentPage();
        // Returns only onboarding shown on the current page; anything else gives null.
        return _popUps.LastOrDefault(p => p.Name == PopUpNames.OnBoarding && p.Page == currentPage).View as OnBoardingControl;
    }

    private void Show(PopUpNames name, View view)
    {
        // Only a ContentPage can host overlays. Any other page logs and shows nothing.
        var page = ViewModelLocator.Resolve<INavigationService>()?.GetCurrentPage() as ContentPage;
        if (page == null)
        {
            Logger.Warning("No page to show {PopUp} on", name);
            return;
        }

        // Wraps the content only once; later items join the same grid. Children added later draw
        // above earlier ones.
        if (page.Content is not Grid { ClassId: OverlayClassId })
        {
            // The content keeps its binding context while it moves into the grid, so that its
            // bindings and behaviors keep their values.
            var content = page.Content;
            content.BindingContext = page.BindingContext;
            // Clearing Content first detaches the view from the page before it becomes a child of
            // the grid.
            page.Content = null;
            page.Content = new Grid { ClassId = OverlayClassId, Children = { content } };
        }

        ((Grid)page.Content).Add(view);
        _popUps.Add((name, view, page));
        // Fires only on the change from nothing shown to one item.
        if (_popUps.Count == 1)
        {
            ModalsVisibilityChanged?.Invoke(this, true);
        }
    }

    private void Remove((PopUpNames Name, View View, Page Page) popUp)
    {
        (popUp.View.Parent as Layout)?.Remove(popUp.View);
        _popUps.Remove(popUp);
        if (_popUps.Count == 0)
        {
            ModalsVisibilityChanged?.Invoke(this, false);
        }
    }

    private static Element FindByClassId(Element element, string classId)
    {
        // A null element ends its branch. An element is checked before its children, so the search
        // is depth-first in pre-order.
        if (element == null || (element is VisualElement visual && visual.ClassId == classId))
        {
            return element;
        }

        // The first match in child order wins. The cast requires each element in the tree to
        // implement IElementController.
        return ((IElementController)element).LogicalChildren.Select(child => FindByClassId(child, classId)).FirstOrDefault(found => found != null);
    }
}
