/*
 * The main tabbed page's two tabs; Home, value 0, is the default.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

public enum MainTabbedPageTab
{
    Home,
    Dashboard
}
