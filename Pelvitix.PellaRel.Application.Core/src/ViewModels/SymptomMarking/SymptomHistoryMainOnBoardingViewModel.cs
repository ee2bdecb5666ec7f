using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using OnboardingStatus = Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider.OnboardingStatus;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// View model for the first-time guide over the symptom history screen; it closes back to
    /// SymptomHistoryMainViewModel.
    /// </summary>
    public class SymptomHistoryMainOnBoardingViewModel : ViewModelBase
    {
        public SymptomHistoryMainOnBoardingViewModel()
        {
            // The hardware back button is routed through BackButtonCommand so it ends the guide
            // instead of popping a single page.
            RegisterBackButton(BackButtonCommand);
        }

        /// <summary>
        /// Android gets no guide from this path; only iOS calls DisplayOnBoardingScreen here.
        /// </summary>
        internal override void OnPageNavigated()
        {
            base.OnPageNavigated();
            // we need to show the on boarding screen only on IOS, for android it works fine.
            if (v_CrossPlatformService.GetMobilePlatform() == Infrastructure.Common.Enums.MobilePlatform.iOS)
            {
                // start the view popup service
                DisplayOnBoardingScreen();
            }
        }

        // Method to handle back navigation
        public override void GoBack()
        {
            // Back is treated as finishing the guide, the same as Got It.
            OnBoardingCloseCommandExecute(true);
        }

        // Method to handle close actions
        public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            // The guide is closed before navigating away so its overlay does not stay over the
            // symptom history screen.
            ViewModelLocator
               .Resolve<IOnBoardingGuideService>()
               .CloseOnBoarding(isCompleted);

            // While closing the on boarding guide , navigate to the symptom history page
            // and update the on boarding status
            _ = v_NavigationService.RemoveUpToAsync<SymptomHistoryMainViewModel>();

            // Marking the workflow Complete happens even when closing without finishing, so the
            // guide counts as done either way.
            ViewModelLocator.Resolve<IOnboardingStatusProvider>()
                .SetOnboardingStatus(OnboardingWorkflow.SymptomMarkingHistory, OnboardingStatus.Completed);
        }

        public override void OnBoardingGotItCommandExecute()
            => OnBoardingCloseCommandExecute(true);
        #region onbaording guide methods

        /// <summary>
        /// Shows the guide only while the display status is None, so repeated navigations in the
        /// same session do not open it twice.
        /// </summary>
        internal void DisplayOnBoardingScreen()
        {
            // if the on boarding status is none then display the on boarding screen
            if (v_OnBoardingDisplayStatus is OnBoardingDisplayStatus.NotStarted)
            {
                // display the on boarding screen on the main thread to avoid UI issues
                v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    var onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();

                    // The cast assumes the current page is this guide's view; any other page on
                    // top throws InvalidCastException inside the main-thread callback.
                    var view = (Views.SymptomMarking.SymptomHistoryMainOnBoardingView)v_NavigationService.GetCurrentPage();
                    var onBoardingViewConfiguration = new Services.OnBoardingGuide.OnBoardingConfig.SymptomHistoryConfig
                    {
                        HighlightedViewBound = view.GetRectangularAreaOfSymptomHistoryContent()
                    };
                    // show the on boarding
                    onBoardingGuideService.ShowOnBoarding(onBoardingViewConfiguration);

                    // update the on boarding page status
                    OnboardingPageStatus = OnBoardingPageStatus.Page1;

                    // update the on boarding status to in progress , so that on boarding screen wont be displayed again in the current app session.
                    v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
                });
            }
        }

        // This method needs to be called when the screen layout changed. To recalculate the target area.
        internal void DisplayOnBoardingScreen(int _)
        {
            // if the on boarding status is in progress then display the on boarding screen again
            if (v_OnBoardingDisplayStatus is not OnBoardingDisplayStatus.NotStarted)
            {
                // display the on boarding screen on the main thread to avoid UI issues
                v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    var onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();

                    var view = (Views.SymptomMarking.SymptomHistoryMainOnBoardingView)v_NavigationService.GetCurrentPage();
                    var onBoardingViewConfiguration = new Services.OnBoardingGuide.OnBoardingConfig.SymptomHistoryConfig
                    {
                        HighlightedViewBound = view.GetRectangularAreaOfSymptomHistoryContent()
                    };

                    // show the on boarding with the updated highlighted view bound
                    onBoardingGuideService.ShowOnBoarding(onBoardingViewConfiguration);

                    // update the on boarding page status
                    OnboardingPageStatus = OnBoardingPageStatus.Page1;

                    // update the on boarding status to in progress
                    v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
                });
            }
        }
        #endregion onbaording guide methods
    }
}
