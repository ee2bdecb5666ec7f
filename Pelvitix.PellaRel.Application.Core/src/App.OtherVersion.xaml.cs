/*
 * Decides where the app goes at start-up. The public constructors load the XAML, merge three
 * language style dictionaries and start InitNavigation without waiting for it. InitNavigation gets
 * a LoadingEvaluationResult from the loading evaluation service, logs it and passes it to
 * OnNavigationEvaluationCompleted. That method changes the result in place, then either marks
 * navigation as initialized or hands the result to HandleOnStateChange. The saved page stack is
 * kept in preferences under NAVIGATION_STACK and also tracked by the navigationStack field; both
 * are cleared once the stack is taken.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.Onboarding;
using Pelvitix.PellaRel.Application.Core.ViewModels.UrgentNotificationModal;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Serilog;
using Pelvitix.PellaRel.Application.Core.Services.Preferences;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Newtonsoft.Json;


namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Start flow of another version of the app (care-connect, force upgrade, urgent
    /// notification). It is left out of the build; App.StartUp.xaml.cs holds the start flow built.
    /// </summary>
    public partial class App : Microsoft.Maui.Controls.Application
    {
        /// <summary>
        /// Chains to the bool constructor, so a default start also merges the language styles and
        /// begins the navigation evaluation.
        /// </summary>
        public App() : this(false)
        {
        }
        /// <summary>
        /// Only loads the XAML: no language dictionaries are merged and no navigation evaluation
        /// starts.
        /// </summary>
        internal App(string str)
        {
            InitializeComponent();
        }

        public App(bool isFromBackground)

        {
            InitializeComponent();
            // These run after InitializeComponent, so they are added to the merged dictionaries
            // after the resources the XAML declared.
            Resources.MergedDictionaries.Add(new ArabicLanguageStyles());
            Resources.MergedDictionaries.Add(new JapaneseLanguageStyles());
            Resources.MergedDictionaries.Add(new KoreanLanguageStyles());
            // The task is discarded, so the constructor returns before the evaluation finishes,
            // and any exception from InitNavigation is not observed here.
            _ = this.InitNavigation();

        }

        public async Task InitNavigation()
        {

            var evaluationResult = await ViewModelLocator.Resolve<ILoadingEvaluationService>().EvaluateLoadingResult();
            ViewModelLocator.Resolve<ILoggerService>().Info("LoadingStatus: " + evaluationResult.LoadingEvaluationStatus + ", NavigationAction: " + evaluationResult.NavigationAction);

            OnNavigationEvaluationCompleted(evaluationResult);
        }



        /// <summary>
        /// An async void lifecycle override that routes the care-connect view model's start result
        /// through HandleOnStateChange; it is also called directly when loading did not complete.
        /// </summary>
        protected override async void OnStart()
        {
            await HandleOnStateChange(ViewModelLocator.Resolve<CareConnectViewModel>().OnStart());
        }

        private async void OnNavigationEvaluationCompleted(LoadingEvaluationResult evaluationResult)
        {
            var userContext = ViewModelLocator.Resolve<IPellaRelUser>();
            ApplyUnknownClinicLocationRules(evaluationResult, userContext);
            
            if (evaluationResult.LoadingEvaluationStatus == LoadingEvaluationStatus.NotCompleted)
            {
                // A result that did not complete is sorted by its API status: a service or network
                // exception closes the application, any status but CannotRetryForceUpdate reruns
                // OnStart, and CannotRetryForceUpdate does neither. Neither branch returns, so the
                // steps below still run with the same result.
                if (evaluationResult.ApiCallResult.Status == Domain.ClinicProvider.ApiResult.ApiCallStatus.ServiceException || evaluationResult.ApiCallResult.Status == Domain.ClinicProvider.ApiResult.ApiCallStatus.NetworkException)
                    CloseApplication(evaluationResult);
                else if (evaluationResult.ApiCallResult.Status != Domain.ClinicProvider.ApiResult.ApiCallStatus.CannotRetryForceUpdate)
                    OnStart();
            }

            // This must run after the clinic-location rule, because the restore only fires for
            // GoToPersonalCareMode and GoToCareLinkPage, and that rule may already have replaced
            // them.
            HandleNavigationStackRestore(evaluationResult);

            // HandleNavigationAction is the action the restore sets; in that case only the
            // initialized flag is set, and the stack stays in LastNavigationStack.
            if (evaluationResult.NavigationAction != NavigationAction.HandleNavigationAction)
                await HandleOnStateChange(evaluationResult);
            else IsNavigationInitialized = true;
        }

        /// <summary>
        /// Sends a user whose clinic location is Unknown to onboarding, unless the action is one of
        /// the three personal-care or CareLink actions. Example: Unknown with GoToCareLinkPage and
        /// CompletedAndPassed gives LaunchOnboardingFlow with no AppNotification; the same case
        /// with any other status is left unchanged.
        /// </summary>
        private void ApplyUnknownClinicLocationRules(LoadingEvaluationResult evaluationResult, IPellaRelUser userContext)
        {
            if(userContext.UserAccountState.ClinicLocation == Domain.PatientEngagement.MyVitalsContext.Enums.ClinicLocation.Unknown && evaluationResult.NavigationAction != NavigationAction.SwitchToPersonalCareMode && evaluationResult.NavigationAction != NavigationAction.InitializeCareLink &&
                evaluationResult.NavigationAction != NavigationAction.CareLinkStepLoading)
            {
                if (evaluationResult.LoadingEvaluationStatus == LoadingEvaluationStatus.CompletedAndPassed)
                {
                    evaluationResult.NavigationAction = NavigationAction.LaunchOnboardingFlow;
                    // Clearing the notification keeps HandleOnStateChange out of its urgent
                    // notification branch, so the onboarding action is the one dispatched.
                    evaluationResult.AppNotification = null;
                }
            }
        }

        /// <summary>
        /// Takes the saved stack only when the key exists, the navigationStack field is set, the
        /// app was launched rather than resumed, and the action is GoToPersonalCareMode or
        /// GoToCareLinkPage. It then removes the key and clears the field, so a stack is restored
        /// at most once.
        /// </summary>
        private void HandleNavigationStackRestore(LoadingEvaluationResult evaluationResult)
        {
            IPellaRelPreferences preferences = ViewModelLocator.Resolve<IPellaRelPreferences>();
            if (preferences.ContainsKey(NAVIGATION_STACK))
            {
                var lastLaunchNotResumeNavigationStack =
                       JsonConvert.DeserializeObject<List<PageData>>((string)preferences.Get(NAVIGATION_STACK, string.Empty));
                if (navigationStack != null)
                {
                    if (evaluationResult.IsLaunchNotResume)
                    {
                        if (evaluationResult.NavigationAction == NavigationAction.GoToPersonalCareMode || evaluationResult.NavigationAction == NavigationAction.GoToCareLinkPage)
                        {
                            evaluationResult.NavigationAction = NavigationAction.HandleNavigationAction;
                            evaluationResult.LastNavigationStack = lastLaunchNotResumeNavigationStack;
                            preferences.Remove(NAVIGATION_STACK);
                            navigationStack = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null result is ignored. A result that carries an AppNotification goes only to the
        /// urgent notification modal, and its navigation action is not dispatched.
        /// </summary>
        private static async Task HandleOnStateChange(LoadingEvaluationResult evaluationResult)
        {

            // Check AppNotification
            if (evaluationResult != null)
            {
                if (evaluationResult.AppNotification != null)
                {
                    await HandleAppNotifications(evaluationResult);
                    return;
                }
                IPopUpService popUpService = ViewModelLocator.Resolve<IPopUpService>();
                // An urgent notification still open from an earlier result is closed before
                // navigating.
                if (popUpService.GetCurrentPopUp() == PopUpNames.UrgentNotification)
                    popUpService.ClosePopUpPage(PopUpNames.UrgentNotification);
                await HandleNavigationActionAsync(evaluationResult, popUpService);
            }
        }

        /// <summary>
        /// Service and token-expired exceptions map to the system-unavailable popup and a network
        /// exception maps to the connectivity popup; any other status is logged and gives None.
        /// </summary>
        private static PopUpNames DetermineExceptionPopup(LoadingEvaluationResult evaluationResult)
        {
            switch (evaluationResult.ApiCallResult.Status)
            {
                case Domain.ClinicProvider.ApiResult.ApiCallStatus.ServiceException:
                case Domain.ClinicProvider.ApiResult.ApiCallStatus.TokenExpiredException:
                {
                    return PopUpNames.SystemTemporarilyUnavailablePopUp;
                }
                case Domain.ClinicProvider.ApiResult.ApiCallStatus.NetworkException:
                {
                    return PopUpNames.NetworkConnectivityPopUp;
                }
                default:
                {
                    Logger.Warning("Unhandled api call status {0}", evaluationResult.ApiCallResult.Status);
                    return PopUpNames.None;
                }
            }
        }

        /// <summary>
        /// Only GoToForceUpgradePage does any work; None and every other action fall through with
        /// no effect.
        /// </summary>
        internal static async Task HandleNavigationActionAsync(LoadingEvaluationResult evaluationResult, IPopUpService popUpService)
        {          
            switch (evaluationResult.NavigationAction)
            {
                case NavigationAction.GoToForceUpgradePage:
                    {
                        await HandleForceUpgradeStage(evaluationResult);
                        break;
                    }
                case NavigationAction.None:
                default:
                    break;
            }
        }

        private static async Task HandleForceUpgradeStage(LoadingEvaluationResult evaluationResult)
        {
            // The main display's pixel height and width are truncated to int and stored on App
            // before the force upgrade view model runs.
            App.ScreenHeight = (int)DeviceDisplay.MainDisplayInfo.Height;
            App.ScreenWidth = (int)DeviceDisplay.MainDisplayInfo.Width;
            await ViewModelLocator.ResolveForceUpgradingViewModel().HandleForceUpgrading(evaluationResult);
        }

        private static async Task HandleNoInternetConnection(LoadingEvaluationResult evaluationResult)
        {
            await ViewModelLocator.ResolveNoInternetViewModel().HandleNoInternetPopup(evaluationResult);
        }

        private static async Task HandleAppNotifications(LoadingEvaluationResult evaluationResult)
        {
            var isPopUpOpen = await ViewModelLocator.ResolveUrgentNotificationModalViewModel().HandleUrgentNotification(evaluationResult);
        }
    }
}
