/*
 * Two walkthrough steps for the sharing screens: closing the active movement walkthrough stops the
 * guide, records the pre-onboarding journey as handled by the carousel and returns to the active
 * movement screen; the heart rate walkthrough highlights the screen's information icon.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    // Members of another version of the walkthroughs (a carousel pre-onboarding journey, a third guide page); kept out of the build.
    public partial class ActiveMovementPdsOnBoardingViewModel
    {

        public override void OnBoardingCloseCommandExecute(bool isCompleted, int pageIndex)
        {
            // Stop IGH onboarding
            onBoardingGuideService.CloseOnBoarding(isCompleted);
            // Recorded whether or not the walkthrough was completed, since isCompleted only goes
            // to the guide.
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.PreOnboardingJourney, OnboardingStatus.HandledByCarousel);

            OnboardingPageStatus = OnBoardingPageStatus.Page3;
            // The returned task is not awaited, so this method returns before the stack is
            // trimmed.
            v_NavigationService.RemoveUpToAsync<ActiveMovementPdsViewModel>();
        }
    }

    public partial class HeartRatePdsOnBoardingViewModel
    {

        /// <summary>
        /// Checks and initiates on boarding.
        /// </summary>
        /// <param name="unused">Not used.</param>
        internal void CheckAndInitiateOnBoarding(int unused)
        {
            if (this.OnBoardingDisplayStatus != OnBoardingDisplayStatus.NotStarted)
            {
                // The cast throws InvalidCastException if the current page is not a
                // HeartRatePdsOnBoardingView.
                var currentPage = (HeartRatePdsOnBoardingView)this.NavigationService.GetCurrentPage();
                var onBoardingConfig = new HeartRateConfig
                {
                    HighlightedViewBound = currentPage.GetInformationIconArea(),
                };
                this.onBoardingGuideService.ShowOnBoarding(onBoardingConfig);
                this.OnboardingPageStatus = OnBoardingPageStatus.Page3;
                // Resetting to NotStarted makes a second call do nothing until the status changes
                // again.
                this.OnBoardingDisplayStatus = OnBoardingDisplayStatus.NotStarted;
            }
        }
    }
}
