using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Settings;

/// <summary>
/// The settings item whose screens are not in the build yet (the symptom-marking device). This
/// piece is left out of the build; the case moves back into OnSettingsOptionsItemSelect in
/// SettingsViewModel.cs when the symptom-marking screens build.
/// </summary>
public partial class SettingsViewModel
{
    private async Task OnSettingsOptionsItemSelect(object obj)
    {
        var selectedSetting = (SettingsOptionsInfo)obj;
        switch (selectedSetting.FeatureId)
        {
            case FeatureIdentifier.SymptomMarkingOption:
            {
                if (v_PellaRelUser.UserAccountState.SymptomMarking == SymptomMarkingStatus.Pending)
                    await v_NavigationService.NavigateToAsync<SymptomMarkingPrimaryDeviceViewModel>();
                else
                    await v_NavigationService.NavigateToAsync<SymptomMarkingNotPrimaryDeviceViewModel>();

                break;
            }
        }
    }
}
