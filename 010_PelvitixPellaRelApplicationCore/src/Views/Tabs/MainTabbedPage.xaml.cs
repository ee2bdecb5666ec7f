using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs;

/// <summary>
/// The main screen: the home and dashboard tabs, each bound to its view model, which hears when
/// its tab appears and disappears as a page's view model does.
/// </summary>
public partial class MainTabbedPage : TabbedPage
{
    public MainTabbedPage()
    {
        InitializeComponent();
        foreach (var tab in Children)
        {
            tab.Appearing += (sender, args) =>
            {
                (tab.BindingContext as ViewModelBase)?.OnPageAppearing(sender, args);
                (tab.BindingContext as ViewModelBase)?.OnPageAppeared();
            };
            tab.Disappearing += (sender, args) => (tab.BindingContext as ViewModelBase)?.OnPageDisappearing(sender, args);
        }
    }
}
