/*
 * The view model shows the data summary screen as an onboarding walkthrough and fills its tiles
 * with fixed sample values formatted for the current culture. On navigation it starts the guide,
 * but only while the display status is NotStarted, and then marks it InProgress. Back, "got it"
 * and close all end in one closing path: the guide service closes, the workflow status is stored
 * as completed, the page status becomes PageClose, and navigation removes pages up to the plain
 * summary before that page handles navigation again.
 */
using Pelvitix.PellaRel.Application.Core.Extensions;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using System;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    public class DataSummaryOnBoardingViewModel : DataSummaryViewModel
    {
        #region Private Variables
        private readonly IOnBoardingGuideService _onBoardingGuideService;
        #endregion

        #region Constructor
        public DataSummaryOnBoardingViewModel() : base()
        {
            RegisterBackButton(BackButtonCommand);
            _onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
            // Every sample date is derived from this one fixed date, so the tiles agree with each
            // other.
            DateTime date = new(year: 2021, month: 02, day: 11);
            IsActiveMovementEnable = true;
            IsDaytimeHeartRateEnable = true;
            IsTransmissionsLogEnable = true;
            RecentActiveMovementHour = "2";
            HourUnit = "h";
            RecentActiveMovementMinutes = "30 min";
            // The format pattern is itself a localized resource, so both the pattern and the
            // culture applied to it can differ by language.
            RecentActiveMovementDate = date.ToString(TranslateExtensionForViewModel.Localize(Constants.MMMMdTO_d), ApplyCultureInfo());
            RecentHeartRate = 84;
            RecentHeartRateDate = date.ToString(TranslateExtensionForViewModel.Localize(Constants.MMMMdTO_d), ApplyCultureInfo());
            RecentTransmissionDate = date.ToString(TranslateExtensionForViewModel.Localize(Constants.DDDDMMMMd), ApplyCultureInfo());
            RecentTransmissionMonth = date.ToString(TranslateExtensionForViewModel.Localize(Constants.MMMM_yTO_y), ApplyCultureInfo());
            ActiveMovementTitleOpacity = 0.88;
            DayTimeHeartTitleOpacity = 0.88;
            TransmissionTitleOpacity = 0.88;
        }
        #endregion

        #region Public Methods
        public override void GoBack()
        {
            // Going back is treated as finishing the walkthrough rather than abandoning it.
            OnBoardingCloseCommandExecute(isCompleted: true);

        }
        #endregion
        #region Private Methods
        internal override void OnPageNavigated()
        {
            CheckOnboardingStatus();
            base.OnPageNavigated();
        }
        public override async void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            _onBoardingGuideService.CloseOnBoarding(isCompleted);
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Pds_DataSummary, OnboardingStatus.Completed);
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            await v_NavigationService.RemoveUpToAsync<DataSummaryViewModel>();
            // The summary under the walkthrough loads its tiles, now that its walkthrough is completed.
            v_NavigationService.CurrentPageViewModel?.OnPageNavigated();
        }
        public override void OnBoardingGotItCommandExecute()
        {
            OnBoardingCloseCommandExecute(isCompleted: true);

        }
        private void CheckOnboardingStatus()
        {
            // Because of this guard, repeated navigation to the page does not show the guide again
            // once it has started.
            if (v_OnBoardingDisplayStatus is OnBoardingDisplayStatus.NotStarted)
            {
                var dataSummaryConfig = new DataSummaryConfig();
                _onBoardingGuideService.ShowOnBoarding(dataSummaryConfig);
                OnboardingPageStatus = OnBoardingPageStatus.Page1;
                v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
            }
        }

        #endregion
        /// <summary>
        /// The step number is ignored, so both overloads run the same check and then the
        /// parameterless base handler.
        /// </summary>
        internal override void OnPageNavigated(int stepNumber)
        {
            CheckOnboardingStatus();
            base.OnPageNavigated();
        }
    }
}
