using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The dashboard's ways to the symptom recording screens, which are not in the build yet. This
/// piece is left out of the build; each body moves back into DashboardPageViewModel.cs when its
/// screen builds.
/// </summary>
public partial class DashboardPageViewModel
{
    private void RecordSymptom()
    {
        _ = v_NavigationService.NavigateToAsync<SymptomMarkingViewModel>();
    }

    private void OpenSecondaryDeviceBanner()
    {
        _ = v_NavigationService.NavigateToAsync<SymptomMarkingNotPrimaryDeviceViewModel>();
    }
}
