using Pelvitix.PellaRel.Application.Core.Services.Navigation;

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
            NavigationService.TellViewModelOfAppearing(tab);
        }
    }
}
