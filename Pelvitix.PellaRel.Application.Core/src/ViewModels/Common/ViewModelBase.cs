/*
 * Provides the shared state and services that every derived view model inherits. The constructor
 * resolves the navigation, pop-up, platform, user, application and feature services from the
 * locator, sets the right-to-left and language values from the current UI culture, and registers
 * the back button command. Pop-ups are generated on the main thread through the pop-up service,
 * and PopUpName records the pop-up last chosen. Reachability is probed against the patient gateway
 * host and port. Page-load timing pairs PageLoadStartTimer with PageLoadStopTimerAndCalculate,
 * which logs the elapsed time once for each start.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;
using Serilog;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        private const int SecurePortNumber = 443;
        private const int DefaultDurationMilliseconds = 4000;
        private bool isBusy;
        private bool isRightToLeftLanguageSelected;
        internal ICommand? showPopupCommand;
        private string? selectedLanguage;
        #region Private Members
        private object? currentVMNavigationData;
        private Action<PopupButtonId>? popupButtonHandler;
        /// <summary>
        /// Callback for platform check results. The Settings branches of the permission pop-ups set
        /// it to null while the user is in system settings.
        /// </summary>
        internal Action<PlatformCheckStatus> platformStateCheckAction;
        private PlatformCheckStatus v_PlatformCheckStatus;
        protected readonly IPlatformStateEvents v_PlatformStateEvents;
        private Action<bool>? connectivityAction;
        private bool isReRegisterEventCompletedInDevice;
        /// <summary>
        /// Starts true. The permission setup and the Settings branches of the permission pop-ups
        /// set it back to true.
        /// </summary>
        protected bool isPlatformCheckFinish = true;
        /// <summary>
        /// Static, so the value is shared by every view model instance. On Android T or higher,
        /// permission setup returns early while it is true.
        /// </summary>
        private static bool isSignUpPushNotificationPermissionRequested = false;
        private OnBoardingDisplayStatus onBoardingDisplayStatus;
        /// <summary>
        /// starTime is set by PageLoadStartTimer and stopTime by PageLoadStopTimerAndCalculate. The
        /// elapsed time logged is their difference.
        /// </summary>
        private DateTime starTime;      
        private DateTime stopTime;
        /// <summary>
        /// Guards against logging more than once for each start. PageLoadStartTimer resets it and
        /// the first stop sets it.
        /// </summary>
        private bool isLoadingStopTimerCalculatedAndLogged;
        /// <summary>
        /// True when the timing is for a refresh, which switches both log lines to the refresh
        /// wording.
        /// </summary>
        private bool isTimeStampInformationNeedToAppended;
        private bool isDisposed;
        #endregion

        #region Protected Members

        protected readonly IPopUpService v_PopUpService;

        protected readonly INavigationService v_NavigationService;

        protected readonly IPlatformService v_PlatformService;

        protected readonly IPlatformStateService v_PlatformStateService;

        protected readonly IApplicationService v_ApplicationService;        

        protected readonly IPellaRelUser v_PellaRelUser;

        protected readonly ICrossPlatformService v_CrossPlatformService;
        protected readonly IFeatureConfigurationService v_FeatureConfigurationService;

        internal IDisposable platformStateCheckEvent;
        protected IDisposable v_ReceivedBackButtonPressedEvent;
        #endregion

        #region Internal Members
        /// <summary>
        /// Reset to false by the constructor, so each new view model starts as not appeared.
        /// </summary>
        protected internal bool v_PageAppeared = false;
        #endregion

        #region Public Members
        /// <summary>
        /// Gets the current querystring data(contains arguments) of the selected page.
        /// </summary>
        public object? CurrentVMNavigationData => currentVMNavigationData;
        public Action<PopupButtonId>? PopupButtonHandler
        {
            get => popupButtonHandler;
            set => popupButtonHandler = value;
        }

        /// <summary>
        /// Exposing the property to make it accessible by all Concrete ViewModels
        /// </summary>
        public PlatformCheckStatus v_PlatformStatusCheck
        {
            // A plain pass-through to the field. The permission pop-up handlers set it before
            // calling the fallback handler so that the handler sees the denied status.
            get => v_PlatformCheckStatus;
            set
            {
                v_PlatformCheckStatus = value;
            }
        }

        /// <summary>
        /// Wraps a static field, so a value set through one view model is seen by all others.
        /// </summary>
        public static bool IsSignUpPushNotificationPermissionRequested
        {
            get => isSignUpPushNotificationPermissionRequested;
            set
            {
                isSignUpPushNotificationPermissionRequested = value;
            }
        }

        protected internal OnBoardingDisplayStatus v_OnBoardingDisplayStatus
        {
            get => onBoardingDisplayStatus;
            // Derived classes can write this value. Other code in the assembly can only read it.
            protected set => onBoardingDisplayStatus = value;
        }
        /// <summary>
        /// Built on each access. Entries carry the ViewModelBase context, so the concrete type is
        /// logged through GetType().Name in the messages.
        /// </summary>
        private static ILogger logger => Log.Logger.ForContext<ViewModelBase>();

        public static bool ObservablesSubscribed { get; set; }
        #endregion

        public static string[] SuccessfulTransmissionDate { get; set; }
        public PopUpNames PopUpName { get; set; }

        protected internal OnBoardingPageStatus OnboardingPageStatus { get; set; }

        /// <summary>
        /// Each get creates a new Command instance. This one closes onboarding with isCompleted
        /// left at false.
        /// </summary>
        public ICommand OnBoardingCloseCommand => new Command(() => OnBoardingCloseCommandExecute());

        public ICommand OnBoardingGotItCommand => new Command(OnBoardingGotItCommandExecute);

        public ICommand OpenSettingsCommand => new Command(OpenSettings);

        public ICommand BackButtonCommand => new Command(GoBack);
        protected virtual void OpenSettings()
        {
            v_NavigationService.HideMenu(false);
        }

        /// <summary>
        /// The default failure path hands the result to HttpErrorHandler. Overrides may replace it.
        /// </summary>
        protected virtual async Task HandleAPICallFailure(BasicApiResult result)
        {
            await HttpErrorHandler(result);
        }
        /// <summary>
        /// PopUpName is set on the calling thread before dispatch. The pop-up itself is generated
        /// on the main thread with no button handler.
        /// </summary>
        protected virtual void GeneratePopOnMainThread(PopUpNames popupName, object? obj = null, ErrorCodeContainer? errorCode = null)
        {
            PopUpName = popupName;
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(popupName, obj, null, errorCode));
        }

        /// <summary>
        /// Reports only whether the device has network access, not whether a remote host answers;
        /// IsReachableAsync covers that.
        /// </summary>
        internal bool HasInternetConnection()
        {
            IPlatformService platformService = ApplicationContainer.Resolve<IPlatformService>();
            return platformService.HasNetworkAccess();
        }

        /// <summary>
        /// When the host is unreachable and showConnectivityPopup is true, this only records
        /// NetworkConnectivityPopUp in PopUpName; no pop-up is generated here. The caller receives
        /// the reachability result either way.
        /// </summary>
        public async Task<bool> IsRemoteNetworkReachable(bool showConnectivityPopup = true, CancellationToken token = default)
        {
            bool internetConnection = await IsReachableAsync(token);
            if (!internetConnection && showConnectivityPopup)
            {
                PopUpName = PopUpNames.NetworkConnectivityPopUp;
            }
            return internetConnection;
        }
        internal async Task<bool> IsReachableAsync(CancellationToken token = default)
        {
            // The probe is the patient gateway named by the app's settings.
            Uri probe = new Uri(PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl);
            // Uri.Port falls back to the scheme default when no port is written, so an https
            // address with no port yields 443. The 45-second timeout is passed as 45000
            // milliseconds.
            return await v_CrossPlatformService.IsRemoteReachable(probe.Host, probe.Port, (int)TimeSpan.FromSeconds(45).TotalMilliseconds);
        }

        public void ToggleScreenLockSettings(bool keepScreenLocked = false)
        {
            v_PlatformStateService.ToggleScreenLockSettings(keepScreenLocked);
        }

        /// <summary>
        /// triggers the custom method to your application via delegate once platform check logic is finished
        /// </summary>
        /// <param name="status"></param>
        protected virtual void HandleResponseOnMainThread(PlatformCheckStatus status, PopUpNames name, Action<PlatformCheckStatus> platformStatusCheckAction)
        {
            // The status is stored before dispatch. On the main thread, PopUpName is set and the
            // check is completed with false.
            v_PlatformStatusCheck = status;
            logger.Information("Platform Error");
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                PopUpName = name;
                CompletePlatformStatusCheck(status, false);
            });
        }

        /// <summary>
        /// Negative heights become 0. Heights under 100 are padded to two digits: 0 gives "00" and
        /// 7 gives "07". Larger heights keep their first two digits: 123 gives "12" and 1050 gives
        /// "10".
        /// </summary>
        internal string GetClippedStatusBarHeightAsString(int statusBarHeight)
        {
            int height = statusBarHeight > 0 ? statusBarHeight : 0;
            if (height >= 100)
            {
                return height.ToString().Substring(0, 2);
            }
            return height.ToString("D2");
        }

        /// <summary>
        /// Resolves the onboarding guide service on each call and closes the guide with the given
        /// completion flag. Derived view models may override this.
        /// </summary>
        public virtual void OnBoardingCloseCommandExecute(bool isCompleted = false)
        {
            IOnBoardingGuideService onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
            onBoardingGuideService.CloseOnBoarding(isCompleted);
        }

        public virtual void OnBoardingGotItCommandExecute()
        {
        }

        public ViewModelBase()
        {
            v_NavigationService = ViewModelLocator.Resolve<INavigationService>();
            v_PopUpService = ViewModelLocator.Resolve<IPopUpService>();
            v_PlatformService = ViewModelLocator.Resolve<IPlatformService>();
            v_PlatformStateService = ViewModelLocator.Resolve<IPlatformStateService>();
            v_PellaRelUser = ViewModelLocator.Resolve<IPellaRelUser>();
            v_CrossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
            v_ApplicationService = ViewModelLocator.Resolve<IApplicationService>();
            v_PlatformStateEvents = ViewModelLocator.Resolve<IPlatformStateEvents>();
            v_FeatureConfigurationService = ViewModelLocator.Resolve<IFeatureConfigurationService>();
            // An Arabic UI culture, for example, sets this to true. Setting it through the
            // property raises a change notification.
            IsRightToLeftLanguageSelected = CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
            string cultureCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Only the French, Arabic and Thai two-letter codes set LanguageSelectedString. Any
            // other culture leaves it as it is.
            switch (cultureCode)
            {
                case "fr":
                    LanguageSelectedString = "fr";
                    break;
                case "ar":
                    LanguageSelectedString = "ar";
                    break;
                case "th":
                    LanguageSelectedString = "th";
                    break;
                default:
                    break;
            }
            // The command is created from GoBack at this point. Because BackButtonCommand builds a
            // new Command on each get, the registered instance differs from later reads.
            RegisterBackButton(BackButtonCommand);
            v_PageAppeared = false;
        }
        protected void PageLoadStartTimer(bool isRefresh = false)
        {
            // isRefresh only selects the log wording. Resetting the logged flag below lets the
            // next stop log again.
            isTimeStampInformationNeedToAppended = isRefresh;
            starTime = DateTime.UtcNow;
            if (!isTimeStampInformationNeedToAppended)
            {
                logger.Information("PageLoadStartTimer : {0}â¦â¦â¦Start Time : {1}", GetType().Name, starTime);
            }
            else
            {
                logger.Information("IsRefreshâPageLoadStartTimer : {0}â¦â¦â¦Start Time : {1}", GetType().Name, starTime);
            }
            isLoadingStopTimerCalculatedAndLogged = false;
        }

        protected void PageLoadStopTimerAndCalculate()
        {
            // Only the first stop after a start logs. Later calls do nothing until
            // PageLoadStartTimer runs again. For example, a stop made 1.25 seconds after the start
            // logs 1250 as TotalMilliseconds.
            if (!isLoadingStopTimerCalculatedAndLogged)
            {
                isLoadingStopTimerCalculatedAndLogged = true;

                stopTime = DateTime.UtcNow;
                var elapsedTime = stopTime - starTime;
                if (!isTimeStampInformationNeedToAppended)
                {
                    logger.Information("PageLoadStopTimer : {0}â¦â¦â¦Stop Time : {1}", GetType().Name, stopTime);

                    logger.Information("TotalMilliseconds : {0}â¦ ms for {1}", GetType().Name, elapsedTime.TotalMilliseconds);
                }
                else
                {
                    logger.Information("IsRefreshâPageLoadStopTimer : {0}â¦â¦â¦Stop Time : {1}", GetType().Name, stopTime);
                    logger.Information("TotalMilliseconds : {0}â¦ msForIsRefreshâ for {1}", GetType().Name, elapsedTime.TotalMilliseconds);
                }
            }
        }

        public virtual void OnPageAppearing(object sender, EventArgs e) { }
        public virtual void OnPageDisappearing(object sender, EventArgs e) { }

        public bool IsBusy
        {
            get => isBusy;
            // SetProperty stores the value and raises a change notification for IsBusy, so bound
            // views can show or hide busy indicators.
            set => SetProperty(ref isBusy, value, nameof(IsBusy));
        }
        public Guid DeviceCommunicationId
        {
            get
            {
                // Read from the application service on each get, so the value always reflects its
                // current state.
                return v_ApplicationService.DeviceCommunicationId;
            }
        }

        /// <summary>
        /// True if the language selected is right to left.
        /// </summary>
        public bool IsRightToLeftLanguageSelected
        {
            get => isRightToLeftLanguageSelected;
            set => SetProperty(ref isRightToLeftLanguageSelected, value, nameof(IsRightToLeftLanguageSelected));
        }
    }
}
