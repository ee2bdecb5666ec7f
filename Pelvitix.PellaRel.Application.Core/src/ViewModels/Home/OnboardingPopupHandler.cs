/*
 * Decides whether to show the home-screen onboarding popup and, when every condition holds,
 * navigates to it on the main thread. CheckAndInitiateHomeOnBoarding works under a static lock. It
 * checks the display status, popup visibility, the background flag set through
 * UpdateAppInBackgroundState, login, the push-permission request and that the current page is the
 * home page. It then asks the onboarding status provider whether the HomeScreen workflow is
 * completed. If not, it marks the status InProgress, attaches OnPopupCompleted to the private
 * result event and hands that event's delegate to the onboarding page as a navigation parameter.
 * When the delegate is invoked, or on dispose, the event and status are reset to NotStarted so a
 * later check can start again.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using System;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Home
{
    internal class OnboardingPopupHandler : IDisposable
    {
        /// <summary>
        /// Changed only through UpdateAppInBackgroundState; while true, CheckForHomeOnBoarding
        /// returns false.
        /// </summary>
        private bool mAppInBackground;        
        /// <summary>
        /// NotStarted lets a check proceed, while InProgress blocks further starts until
        /// ResetValues runs.
        /// </summary>
        private OnBoardingDisplayStatus mOnBoardingDisplayStatus = OnBoardingDisplayStatus.NotStarted;
        /// <summary>
        /// Its delegate is passed to the onboarding page as the completion callback; null means no
        /// run is pending.
        /// </summary>
        private event EventHandler<bool> popupResultsHandler;

        private bool disposedValue;
        private readonly IPellaRelUser pellaRelUser;
        private readonly IPopUpService popUpService;
        private readonly IOnboardingStatusProvider onboardingStatusProvider;        
        private readonly INavigationService navigationService;
        private readonly ICrossPlatformService crossPlatformService;
        /// <summary>
        /// Static, so checks are serialised across every instance of this handler, not just within
        /// one.
        /// </summary>
        private static readonly object _lockObject = new();       

        private static ILogger _logger => Log.Logger.ForContext(nameof(OnboardingPopupHandler), typeof(OnboardingPopupHandler));

        internal OnboardingPopupHandler(IPellaRelUser pellaRelUser, IPopUpService popUpService, INavigationService navigationService, ICrossPlatformService crossPlatformService)
        {
            this.pellaRelUser = pellaRelUser;
            this.popUpService = popUpService;
            this.navigationService = navigationService;
            this.crossPlatformService = crossPlatformService;
            // A null provider is tolerated here; CheckAndInitiateHomeOnBoarding then keeps its
            // default Completed status and shows nothing.
            onboardingStatusProvider = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
            SetOnBoardingDisplayStatus(OnBoardingDisplayStatus.NotStarted);
        }       

        /// <summary>
        /// The result value is ignored, so any outcome resets the state.
        /// </summary>
        internal void OnPopupCompleted(object sender, bool result)
        {
            ResetValues();
        }

        private void ResetValues()
        {
            // Clearing the event lets the next run attach OnPopupCompleted afresh exactly once.
            popupResultsHandler = null;
            SetOnBoardingDisplayStatus(OnBoardingDisplayStatus.NotStarted);
        }

        internal bool IsPopupResultHandlerEmpty()
        {
            return popupResultsHandler != null;
        }

        private void SetOnBoardingDisplayStatus(OnBoardingDisplayStatus onBoardingDisplayStatus)
        {
            _logger.Debug($"#MSCA HomeOnboarding status {onBoardingDisplayStatus.ToString()}");
            this.mOnBoardingDisplayStatus = onBoardingDisplayStatus;
        }

        public void UpdateAppInBackgroundState(bool isAppInBackground)
        {
            mAppInBackground = isAppInBackground;
        }

        private bool CheckForHomeOnBoarding()
        {
            // For example, a check made while another page is current returns false.
            bool shouldPopupsDisplay = navigationService.CurrentPageViewModel is HomePageViewModel;
            bool isPushPermissionRequestedForUser = pellaRelUser.UserAccountState.PushPermissionRequested;
            bool isPopUpCurrentlyVisible = popUpService.IsPopUpVisible();
           _logger.Debug("#MSCA HomeOnBoard Stat {OnBoardingDisplayStatus}, PopUpVisible {IsPopUpVisible}, AppInbkgrnd {IsInBackground} , UserNAme ? {HasLoggedIn}, PushPermssionRq {PushPermission}, CurrPageVm {CurrentPageOfVM}", mOnBoardingDisplayStatus, isPopUpCurrentlyVisible, mAppInBackground, isPushPermissionRequestedForUser, shouldPopupsDisplay);
            // All six conditions must hold, and the NotStarted requirement makes a call during a
            // run already InProgress return false.
            return (mOnBoardingDisplayStatus == OnBoardingDisplayStatus.NotStarted &&
                !isPopUpCurrentlyVisible &&                
                !mAppInBackground &&
                pellaRelUser.HasUserLoggedIn() &&
                isPushPermissionRequestedForUser &&
                shouldPopupsDisplay);
        }

        public bool CheckAndInitiateHomeOnBoarding()
        {            
            lock (_lockObject)
            {
                if (!CheckForHomeOnBoarding())
                {
                    return false;
                }

                //To check if user completed onboarding in previous run
                var onboardingStatus = OnboardingStatus.Completed; 
                if (onboardingStatusProvider != null)
                {
                    onboardingStatus = onboardingStatusProvider.GetOnboardingStatus(OnboardingWorkflow.HomeScreen);
                }
                if (onboardingStatus == OnboardingStatus.Completed)
                {
                    return false;
                }

                // Set inside the lock before dispatching, so a second call arriving before
                // navigation fails the status check.
                SetOnBoardingDisplayStatus(OnBoardingDisplayStatus.InProgress);
                // The null check keeps OnPopupCompleted from being subscribed twice when a
                // previous run was not reset.
                if (popupResultsHandler == null)
                {
                    popupResultsHandler += OnPopupCompleted;
                }
                // The return value reports that onboarding was started, not that the page has
                // appeared.
                crossPlatformService.InvokeOnMainThread(NavigateToHomeOnboardingPopup);                
                return true;
            }
        }

        private void NavigateToHomeOnboardingPopup()
        {
            // Only slot zero is filled, with the current result event delegate.
            object[] parameter = new object[2];
            parameter[0] = popupResultsHandler;
            // The sign-in waiting popup is closed before navigating to the onboarding page.
            popUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
            navigationService.NavigateToAsync<MainTabbedPageOnboardingViewModel>(parameter, false, true);
        }
        /// <summary>
        /// The disposing false path only sets the flag, and repeated calls do nothing after the
        /// first.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    ResetValues();
                }

                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
