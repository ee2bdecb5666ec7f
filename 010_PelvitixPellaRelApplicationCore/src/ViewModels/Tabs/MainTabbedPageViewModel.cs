using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The main screen of a signed-in patient, with its home and dashboard tabs.
/// </summary>
public class MainTabbedPageViewModel : ViewModelBase
{
}
