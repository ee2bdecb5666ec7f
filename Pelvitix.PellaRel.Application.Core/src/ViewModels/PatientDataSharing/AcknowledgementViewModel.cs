/*
 * Records the user's acknowledgement of patient data sharing from a modal sheet. Acknowledging
 * sets the flag on the user's account state, saves it through UpdatePatientDataAcknowledgment,
 * closes the modal and opens the data summary page. Going back, or the app moving to the
 * background, only closes the modal.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;

using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Common;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Infrastructure.Platform.PlatformServices;
using OnboardingProvider = Domain.OnboardingProvider.OnboardingProvider;

public class AcknowledgementViewModel : PageSheetViewModelBase
{
    public ICommand AcknowledgeCommand => new Command(async () => await AcknowledgeCommandExecuteAsync());

    private async Task AcknowledgeCommandExecuteAsync()
    {
        var onboardingStatusProvider = ViewModelLocator.Resolve<OnboardingProvider.IOnboardingStatusProvider>();
        v_PellaRelUser.UserAccountState.IsPatientDataAcknowledged = true;
        await v_PellaRelUser.UserAccountState.UpdatePatientDataAcknowledgment(true);
        v_NavigationService.CloseModal();
        // The last argument is true once the Pds_DataSummary onboarding workflow has any status
        // other than NotStarted.
        await v_NavigationService.NavigateToAsync<DataSummaryViewModel>(true, false, onboardingStatusProvider.GetOnboardingStatus(OnboardingProvider.OnboardingWorkflow.Pds_DataSummary) != OnboardingProvider.OnboardingStatus.NotStarted);
    }

    public override void GoBack()
    {
        v_NavigationService.CloseModal();
    }

    public override void HandlePlatformEvent(PlatformEvents events)
    {
        if (events == PlatformEvents.AppBackGround)
        {
            v_NavigationService.CloseModalOnBackground();
        }
    }
}
