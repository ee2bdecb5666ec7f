/*
 * Shows a demo heart-rate page during onboarding. The constructor builds a fixed sample response
 * of seven daily day/night averages. A background task converts that response through
 * HeartRateUiService into one week entry at the front of ListOfWeekData. After navigation on
 * Android, the onboarding guide opens over the page's information icon if it has not started yet.
 * The back button, "got it" and close all go through OnBoardingCloseCommandExecute, which closes
 * the guide, records the heart-rate onboarding as Completed and removes pages back to
 * HeartRatePdsViewModel.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Pelvitix.PellaRel.Application.Core.Services.Common;
    using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
    using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PatientDataSharing;
    using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService;
    using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
    using Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;
    using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.HeartRate;
    using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
    using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
    using Pelvitix.PellaRel.Infrastructure.Common.Enums;
    using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
    using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
    using HeartRateUiData = Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService.Model.HeartRateData;

    /// <summary>
    /// Heart Rate PDS onboarding
    /// </summary>
    /// <seealso cref="Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing.HeartRatePdsViewModel" />
    public partial class HeartRatePdsOnBoardingViewModel : HeartRatePdsViewModel
    {
        /// <summary>
        /// Resolved in the constructor and used both to show the guide and to close it, so it is
        /// set before either can run.
        /// </summary>
        private readonly IOnBoardingGuideService onBoardingGuideService;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartRatePdsOnBoardingViewModel"/> class.
        /// </summary>
        public HeartRatePdsOnBoardingViewModel()
            : base(null, true)
        {
            this.RegisterBackButton(this.BackButtonCommand);

            this.onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();

            // These week bounds equal the first and last Key of the sample data below, so the
            // converted week covers all seven entries.
            var weekStartDate = new DateTime(2021, 2, 5);
            var weekEndDate = new DateTime(2021, 2, 11);

            // Marked as loaded at once, because the data is built here in memory rather than
            // fetched.
            this.FirstLoadingCompleted = true;

            // The overall averages become the week's two summary labels through .Value.ToString(),
            // so both must be set or the later conversion throws.
            var response = new HeartRateResponse
            {
                AverageHeartRateOverRange = new AverageHeartRate
                {
                    AverageDayHeartRate = 96,
                    AverageNightHeartRate = 78
                },
            };
            // One entry per day, seven in all, each with a day and a night average, keyed by the
            // dates that fall inside the week range above.
            response.HeartRateData = new List<HeartRateData>
            {
                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 5),
                    Value = new AverageHeartRate { AverageDayHeartRate = 96, AverageNightHeartRate = 80 }
                },

                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 6),
                    Value = new AverageHeartRate { AverageDayHeartRate = 105, AverageNightHeartRate = 76 }
                },

                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 7),
                    Value = new AverageHeartRate { AverageDayHeartRate = 90, AverageNightHeartRate = 74 }
                },

                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 8),
                    Value = new AverageHeartRate { AverageDayHeartRate = 85, AverageNightHeartRate = 77 }
                },

                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 9),
                    Value = new AverageHeartRate { AverageDayHeartRate = 92, AverageNightHeartRate = 83 }
                },

                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 10),
                    Value = new AverageHeartRate { AverageDayHeartRate = 98, AverageNightHeartRate = 77 }
                },

                new HeartRateData
                {
                    Key = new DateTime(2021, 2, 11),
                    Value = new AverageHeartRate { AverageDayHeartRate = 110, AverageNightHeartRate = 79 }
                },
            };

            // Runs on a thread-pool task, so the week is inserted only after the constructor has
            // returned and not on the constructor's thread.
            Task.Run(async () =>
            {
                if (ViewModelLocator.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.Android)
                {
                    // The one-second wait applies only on Android; on other platforms the insert
                    // follows at once.
                    await Task.Delay(1000);
                }

                // Inserting at index 0 places the sample week first in the list. GraphData reads
                // CurrentActiveView when the task runs, after any delay, not when the constructor
                // runs.
                this.ListOfWeekData.Insert(0, new HeartRateUiData
                {
                    StartDate = weekStartDate,
                    EndDate = weekEndDate,
                    GraphData = new HeartRateUiService().GetHeartRateUIDataFromResponse(this.CurrentActiveView, response, weekStartDate, weekEndDate),
                    AverageDayTimeHeartRate = response.AverageHeartRateOverRange.AverageDayHeartRate.Value.ToString(),
                    AverageNightTimeHeartRate = response.AverageHeartRateOverRange.AverageNightHeartRate.Value.ToString()
                });
            });
        }

        internal override void OnPageNavigated()
        {
            base.OnPageNavigated();
            // Only Android starts the onboarding from this method; on other platforms nothing here
            // starts it.
            if (ApplicationContainer.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.Android)
            {
                this.CheckAndInitiateOnBoarding();
            }
        }

        /// <summary>
        /// Checks and initiates on boarding.
        /// </summary>
        internal void CheckAndInitiateOnBoarding()
        {
            // The NotStarted check stops later navigations from showing the guide again once the
            // status has moved to InProgress.
            if (this.v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
            {
                // The cast needs the current page to be a HeartRatePdsOnBoardingView; any other
                // page type throws InvalidCastException.
                var currentPage = (HeartRatePdsOnBoardingView)this.NavigationService.GetCurrentPage();
                var onBoardingConfig = new HeartRateConfig
                {
                    HighlightedViewBound = currentPage.GetInformationIconArea(),
                };
                this.onBoardingGuideService.ShowOnBoarding(onBoardingConfig);
                // Page1 and InProgress are set after ShowOnBoarding, so the status changes only
                // once the guide has been asked to open.
                this.OnboardingPageStatus = OnBoardingPageStatus.Page1;
                this.v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
            }
        }

        /// <summary>
        /// Called when device is back button is pressed
        /// </summary>
        public override void GoBack()
        {
            // The device back button counts as finishing the onboarding, so the workflow is still
            // recorded as Completed.
            this.OnBoardingCloseCommandExecute(true);
        }

        public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            // Steps run in order: close the guide, save Completed, set PageClose, then navigate.
            // Every path that calls this saves Completed, whatever isCompleted holds.
            this.onBoardingGuideService.CloseOnBoarding(isCompleted);
            ViewModelLocator.Resolve<Domain.OnboardingProvider.OnboardingProvider.IOnboardingStatusProvider>().SetOnboardingStatus(
                Domain.OnboardingProvider.OnboardingProvider.OnboardingWorkflow.Pds_HeartRate,
                Domain.OnboardingProvider.OnboardingProvider.OnboardingStatus.Completed);
            this.OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            // The returned task is not awaited, so this method returns before the pages above
            // HeartRatePdsViewModel have been removed.
            this.NavigationService.RemoveUpToAsync<HeartRatePdsViewModel>();
        }

        public override void OnBoardingGotItCommandExecute()
        {
            // "Got it" follows the same path as the back button, finishing the onboarding as
            // completed.
            this.OnBoardingCloseCommandExecute(true);
        }
    }
}
