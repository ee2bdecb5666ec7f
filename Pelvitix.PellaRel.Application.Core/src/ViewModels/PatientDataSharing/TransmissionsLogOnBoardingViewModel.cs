using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PatientDataSharing;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Microsoft.Maui.ApplicationModel;
using Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    /// <summary>
    /// Transmissions Log OnBoarding View Model Class
    /// </summary>
    public class TransmissionsLogOnBoardingViewModel : TransmissionsLogViewModel
    {
        private readonly IOnBoardingGuideService _onboardingGuideService;
        #region Constructor
        /// <summary>
        /// View Model Constructor.
        /// </summary>
        public TransmissionsLogOnBoardingViewModel() : base(null)
        {
            RegisterBackButton(BackButtonCommand);

            // Fixed sample dates fill the list behind the overlay instead of real transmission
            // data.
            TransmissionDates = new ObservableCollection<DateTime>
            {
                new DateTime(2021, 3, 1),
                new DateTime(2021, 3, 3),
                new DateTime(2021, 3, 4),
                new DateTime(2021, 3, 5),
                new DateTime(2021, 3, 7),
                new DateTime(2021, 3, 8),
                new DateTime(2021, 3, 9),
                new DateTime(2021, 3, 10)
            };

            _onboardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        }
        #endregion
        /// <summary>
        /// Handles navigation view events.
        /// </summary>
        internal override void OnPageNavigated()
        {
            base.OnPageNavigated();

            // The tooltip starts here on iOS only; on Android it starts once the page has its size
            // (EnableDisableInteraction).
            if (
                ApplicationContainer.Resolve<ICrossPlatformService>().GetMobilePlatform() != MobilePlatform.iOS
            )
            {
                return;
            }

            ShowToolTip();
        }

        /// <summary>
        /// Handles back button tap functionality.
        /// </summary>
        public override void GoBack()
        {
            OnBoardingCloseCommandExecute();
        }
        /// <summary>
		/// Function to handle close onbaording navigation.
		/// </summary>
        public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            _onboardingGuideService.CloseOnBoarding(isCompleted);
            // Records the transmissions log walkthrough as completed on every close, whether
            // dismissed or finished via Got It, so the guide is not offered again.
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Pds_TransmissionLog, OnboardingStatus.Completed);
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            // Returns to the real transmissions log by removing the onboarding page from the
            // stack; this call is not awaited.
            v_NavigationService.RemoveUpToAsync<TransmissionsLogViewModel>();
        }

        /// <summary>
        /// Function to handle navigation on onbaording.
        /// </summary>
        public override void OnBoardingGotItCommandExecute()
        {
            OnBoardingCloseCommandExecute(true);
        }

        /// <summary>
        /// Driver to handle onboarding tooltip
        /// </summary>
        internal void ShowToolTip()
        {
            // Guard so the guide is shown once per page instance; after the first call the status
            // is InProgress and repeated navigation events do nothing.
            if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
            {
                // Assumes the current page is the onboarding view; any other page type makes this
                // cast throw.
                TransmissionsLogOnBoardingView transmissionslogOnboardingView = (TransmissionsLogOnBoardingView)v_NavigationService.GetCurrentPage();

                var onboardingConfig = new TransmissionLogConfig
                {
                    HighlightedViewBound = transmissionslogOnboardingView.GetInformationIconArea()
                };

                _onboardingGuideService.ShowOnBoarding(onboardingConfig);
                // The guide starts on its first page; the page status moves to PageClose when the
                // guide is closed.
                OnboardingPageStatus = OnBoardingPageStatus.Page1;
                v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
            }
        }

        /// <summary>
        /// On Android the guide starts once the page has its size, over the information icon.
        /// </summary>
        internal void EnableDisableInteraction()
        {
            ShowToolTip();
        }

        /// <summary>
        /// Handles back button tap functionality with params.
        /// </summary>
        /// <param name="value"></param>
        public override void GoBack(int value)
        {
            // Back with a value counts as finishing the guide, unlike the parameterless GoBack,
            // which closes it as not completed.
            OnBoardingCloseCommandExecute(true);
        }
    }
}
