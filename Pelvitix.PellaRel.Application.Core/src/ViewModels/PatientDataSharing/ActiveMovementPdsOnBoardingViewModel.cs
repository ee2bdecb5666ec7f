/*
 * View model for the onboarding walkthrough of the active movement data-sharing page. It fills the
 * page with a fixed sample week so a chart sits behind the guide. The guide is started by
 * ShowActiveMovementOnBoarding, reached from OnPageNavigated on iOS or from LinkLabelBounds.
 * GoBack and the got-it command both end in OnBoardingCloseCommandExecute, which closes the guide,
 * records the workflow as completed and pops back to the active movement page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService.Model;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.ActiveMovement.LinqII;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing
{
    /// <summary>
    /// Page Navigation class for onboarding screens
    /// </summary>
    public partial class ActiveMovementPdsOnBoardingViewModel : ActiveMovementPdsViewModel
    {
        /// <summary>
        /// Resolved once in the constructor and used both to show the guide overlay and to close
        /// it.
        /// </summary>
        private readonly IOnBoardingGuideService onBoardingGuideService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveMovementPdsOnBoardingViewModel"/> class.
        /// </summary>
        public ActiveMovementPdsOnBoardingViewModel() : base(isFromOnBoarding: true)
        {
            this.RegisterBackButton(BackButtonCommand);
            onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();

            // The range spans seven days and matches the first and last Key of the seven sample
            // entries below.
            var weekStartDate = new DateTime(2021, 02, 05);
            var weekEndDate = new DateTime(2021, 02, 11);
            // The data is built here rather than loaded, so the first load is marked as finished
            // straight away.
            FirstLoadingCompleted = true;

            // The shown average comes from AverageActivityOverRange, not from the entries. For
            // example, 3 h 15 min is displayed as hour "3" and minute "15".
            var response = new LinqIIActiveMovementResponse()
            {
                AverageActivityOverRange = new TimeSpan(3, 15, 00),
                ActivityData = new List<ActivityMovementData>()
                {
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 05),
                    Value = new TimeSpan(5,15, 00)
                    },
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 06),
                        Value = new TimeSpan(2,05, 00)
                    },
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 07),
                        Value = new TimeSpan(3,45, 00)
                    },
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 08),
                        Value = new TimeSpan(1,45, 00)
                    },
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 09),
                        Value = new TimeSpan(2,40, 00)
                    },
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 10),
                        Value = new TimeSpan(3,05, 00)
                    },
                    new ActivityMovementData()
                    {
                        Key = new DateTime(2021, 02, 11),
                        Value = new TimeSpan(00,30, 00)
                    },
                }
            };

            // The week is added on a background task after the constructor has returned. On
            // Android the task first waits 1.5 seconds.
            Task.Run(async () =>
            {
                if (ViewModelLocator.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.Android)
                    await Task.Delay(1500);


                // Only TimeSpan.Hours and TimeSpan.Minutes are shown, so a value of a day or more
                // would lose its days in HourAverageValue.
                ListOfWeekData.Add(new ActiveMovementData()
                {
                    StartDate = weekStartDate,
                    EndDate = weekEndDate,
                    GraphData = new ActiveMovementUiService().GetActiveMovementUIDataFromResponse(CurrentActiveView, response, weekStartDate, weekEndDate), // mock data
                    HourAverageValue = response.AverageActivityOverRange.Value.Hours.ToString(),
                    MinuteAverageValue = response.AverageActivityOverRange.Value.Minutes.ToString(),
                    ActiveMovementPoints = GetActiveMovementModels(response, weekStartDate, weekEndDate) // mock data
                });
            });
        }
        internal override void OnPageNavigated()
        {
            // The base handling runs before the iOS-only start of the guide.
            base.OnPageNavigated();
            var platform = ViewModelLocator.Resolve<ICrossPlatformService>().GetMobilePlatform();

            // This is a temporary fix due to a bug in MAUI. On iOS, the flyout icon will cease to exist after a navigation pop and push.
            if (platform == MobilePlatform.iOS)
            {
                ShowActiveMovementOnBoarding();
            }
        }

        /// <summary>
        /// Shows the onboarding guide when it has not been started yet.
        /// </summary>
        internal void ShowActiveMovementOnBoarding()
        {
            // The guide shows once per instance. The status becomes InProgress below, so a second
            // call from OnPageNavigated or LinkLabelBounds does nothing.
            if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted)
            {
                // The cast needs the current page to be ActiveMovementPdsOnBoardingView. If
                // another page is on top, it throws InvalidCastException.
                var currentPage = (ActiveMovementPdsOnBoardingView)v_NavigationService.GetCurrentPage();
                // The guide highlights the area of the page's information icon.
                var config = new Services.OnBoardingGuide.OnBoardingConfig.PatientDataSharing.ActiveMovementConfig
                {
                    HighlightedViewBound = currentPage.GetInformationIconArea()
                };

                onBoardingGuideService.ShowOnBoarding(config);
                // The guide always starts on its first page.
                OnboardingPageStatus = OnBoardingPageStatus.Page1;

                v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.InProgress;
            }
        }

        /// <summary>
        /// On Android the guide starts once the page has its size, over the information icon.
        /// </summary>
        internal void LinkLabelBounds()
        {
            // This takes the same path as the iOS start, so the once-only check in
            // ShowActiveMovementOnBoarding covers both platforms.
            ShowActiveMovementOnBoarding();
        }

        /// <summary>
        /// Gos the back.
        /// </summary>
        public override void GoBack()
        {
            // Going back ends the walkthrough as completed instead of doing a plain back
            // navigation.
            OnBoardingCloseCommandExecute(true);
        }

        /// <summary>
        /// Onboarding guide close command.
        /// </summary>
        /// <param name="isCompleted">if set to <c>true</c> [is completed].</param>
        public override void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            // Stop IGH onboarding
            onBoardingGuideService.CloseOnBoarding(isCompleted);
            // This marks the active movement walkthrough as completed, whatever isCompleted is.
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Pds_ActiveMovement, OnboardingStatus.Completed);

            // The page status is set to PageClose after the guide is closed and before the pages
            // are removed.
            OnboardingPageStatus = OnBoardingPageStatus.PageClose;
            // This removes the pages stacked above ActiveMovementPdsViewModel, so the onboarding
            // page leaves the navigation stack.
            v_NavigationService.RemoveUpToAsync<ActiveMovementPdsViewModel>();
        }

        /// <summary>
        /// Got it finishes the walkthrough the same way as closing with isCompleted set to true.
        /// </summary>
        public override void OnBoardingGotItCommandExecute()
        {
            OnBoardingCloseCommandExecute(true);
        }
    }
}
