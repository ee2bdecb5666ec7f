using System.Reactive.Linq;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    /// <summary>
    /// The page life cycle, the back button, the platform events and the platform-check helpers
    /// that the other pieces of ViewModelBase and its subclasses call.
    /// </summary>
    public partial class ViewModelBase
    {
        /// <summary>
        /// The services under the names the popup view models use for them.
        /// </summary>
        protected IPopUpService PopUpService => v_PopUpService;

        protected INavigationService NavigationService => v_NavigationService;

        protected IPellaRelUser PellaRelUser => v_PellaRelUser;

        protected ICrossPlatformService CrossPlatformService => v_CrossPlatformService;

        /// <summary>
        /// The translation keys that the view models name.
        /// </summary>
        protected readonly LocalizationKeys v_LocalizationKeys = new LocalizationKeys();

        /// <summary>
        /// The page is shown: from now on the view model receives the platform events while its page
        /// is the current one.
        /// </summary>
        public virtual void OnPageAppeared()
        {
            v_PageAppeared = true;
            platformStateCheckEvent ??= v_PlatformStateEvents?.PlatformEvents
                .Where(platformEvent => platformEvent != PlatformEvents.AndroidBackButton && v_NavigationService.IsCurrentPageViewModel(this))
                .Subscribe(platformEvent => v_CrossPlatformService.InvokeOnMainThread(() => HandlePlatformEvent(platformEvent)));
        }

        public virtual void OnPageAppeared(int screenContext) => OnPageAppeared();

        /// <summary>
        /// The navigation to the page has finished.
        /// </summary>
        internal virtual void OnPageNavigated()
        {
        }

        internal virtual void OnPageNavigated(int stepNumber) => OnPageNavigated();

        public virtual void OnPageAppearing(object sender, EventArgs e, int screenContext) => OnPageAppearing(sender, e);

        public virtual Task InitializeAsync(object navigationData, int option) => InitializeAsync(navigationData);

        public virtual void GoBack(int stackPosition) => GoBack();

        public virtual void HandlePlatformEvent(PlatformEvents events, int argument) => HandlePlatformEvent(events);

        public virtual void OnBoardingGotItCommandExecute(int step) => OnBoardingGotItCommandExecute();

        public virtual void OnBoardingCloseCommandExecute(bool isCompleted, int step) => OnBoardingCloseCommandExecute(isCompleted);

        /// <summary>
        /// What every page does on a platform event: back in the foreground, the platform state is
        /// checked again; a network error shows the connectivity popup.
        /// </summary>
        public virtual void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            switch (platformEvent)
            {
                case PlatformEvents.AppForeGround:
                    HandleAppNotification(new AppNotification { PlatformStatusCheckResult = v_PlatformStateService.PlatformState });
                    break;
                case PlatformEvents.NetworkError:
                    GeneratePopOnMainThread(PopUpNames.NetworkConnectivityPopUp, null);
                    break;
            }
        }

        /// <summary>
        /// The hardware back button runs the command while this view model's page is the current one.
        /// </summary>
        protected void RegisterBackButton(ICommand command)
        {
            v_ReceivedBackButtonPressedEvent?.Dispose();
            v_ReceivedBackButtonPressedEvent = v_PlatformStateEvents?.PlatformEvents
                .Where(platformEvent => platformEvent == PlatformEvents.AndroidBackButton && v_NavigationService.IsCurrentPageViewModel(this))
                .Subscribe(_ => v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    if (command?.CanExecute(null) == true)
                    {
                        command.Execute(null);
                    }
                }));
        }

        /// <summary>
        /// On a first page, the hardware back button moves the app to the background instead of
        /// going back.
        /// </summary>
        protected void RegisterMoveAppToBackgroundOnBackButton()
        {
            RegisterBackButton(new Command(() => v_PlatformStateEvents.HandlePlatformEvents(PlatformEvents.AppBackGround)));
        }

        /// <summary>
        /// The page under a page sheet that was closed brings its view up to date.
        /// </summary>
        public virtual void UpdateViewStateOnSheetClose()
        {
        }

        /// <summary>
        /// The folder of the documents the app ships, as the platform head gives it.
        /// </summary>
        protected static string GetAssetFilePath()
        {
            return ViewModelLocator.Resolve<IDependencyService>()?.Get<IAssetFilePath>()?.GetAssetFilePath() ?? string.Empty;
        }

        protected void LoadMenu(MenuContexts menuContext)
        {
            v_NavigationService.MenuViewModel?.SetNavigationMenuOptions(menuContext);
        }

        protected async Task WaitAndExecute(TimeSpan delay, Action action)
        {
            await Task.Delay(delay);
            v_CrossPlatformService.InvokeOnMainThread(action);
        }

        /// <summary>
        /// Shows the popup for a failed API call.
        /// </summary>
        protected Task HttpErrorHandler(BasicApiResult result)
        {
            if (result.LogoutOccured)
            {
                HandleApplicationLogoutEvent(result.LogoutEvent);
                return Task.CompletedTask;
            }

            PopUpNames popUpName = v_ApplicationService.HandleGenericError(result);
            if (popUpName != PopUpNames.None)
            {
                v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(popUpName));
            }

            return Task.CompletedTask;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            isDisposed = true;
            if (disposing)
            {
                v_ReceivedBackButtonPressedEvent?.Dispose();
                platformStateCheckEvent?.Dispose();
            }
        }

        /// <summary>
        /// Tells the action whether push notifications are not off. Its one caller hands a new
        /// notification, which holds no platform status, so the phone's present status decides.
        /// </summary>
        private Task CheckIsPlatformStatusOkForPushNotification(AppNotification appNotification, Action<bool> action)
        {
            action?.Invoke(!IsPushNotificationOff());
            return Task.CompletedTask;
        }

        private bool IsPushNotificationOff()
        {
            return v_PlatformStateService.PlatformState?.IsPushNotificationEnabled == PlatfomStatuses.Disabled;
        }

        private bool IsNotifyMissedTransmission()
        {
            return v_ApplicationService.IsMissedTransmission && !v_ApplicationService.IsMissedTransmissionDisplayed;
        }

        private async Task ExecutePushRegistrationPopupAction()
        {
            if (await ExecuteNotificationsRequiredPopupAction())
            {
                v_PlatformService.RegisterPush();
            }
        }

        private Task ExecuteNotificationsRequiredPopupActionFromLoadingInformationPage(LoadingEvaluationResult result)
        {
            v_PopUpService.GeneratePopUp(PopUpNames.NotificationsRequiredPopup, null, buttonId => OnNotificationsRequiredPopUpActionSelected(buttonId, result));
            return Task.CompletedTask;
        }

        private void ApplyLoadingEvaluationResult(LoadingEvaluationResult result)
        {
            _ = HandleLoadingProcessResult(result);
        }

        private void UpdateAppNotificationState(AppNotification appNotification)
        {
            if (appNotification != null)
            {
                appNotification.IsPushNotificationDisabled = IsPushNotificationOff();
            }
        }

        /// <summary>
        /// After a logout, the patient lands on the sign-up/sign-in page, with the popup that tells why.
        /// </summary>
        private async void PerformApplicationLogout(object popUpToShow)
        {
            v_ApplicationService.ClearDataForLogoutEvent();
            await v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(popUpToShow);
        }

        private void ResetInProgressPushReceived()
        {
            v_PlatformStateEvents.VisiblePushNotifications = null;
        }

        private void OnTransmissionMissedPageSheetClosed()
        {
            ResetMissedTransmission();
        }

        private static PopUpNames GetPlatformStatusCheckPopUpName(PlatformCheckStatus platformCheckStatus)
        {
            switch (platformCheckStatus)
            {
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_DISABLED:
                    return PopUpNames.BluetoothOffPopUp;
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED:
                    return PopUpNames.AndroidSAndHigherAppBluetoothPermissionSettingsPopUp;
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_DISABLED:
                    return PopUpNames.GlobalLocationServicesPopUp;
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED:
                    return PopUpNames.AndroidQAndHigherAppLocationPermissionSettingsPopUp;
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED:
                    return PopUpNames.NotificationPermissionOffPopup;
                case PlatformCheckStatus.BATTERY_OPTIMIZATION_ENABLED:
                    return PopUpNames.IgnoreBatteryOptimizationPopUp;
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_NO_INTERNET_CONNECTION:
                    return PopUpNames.NetworkConnectivityPopUp;
                default:
                    return PopUpNames.None;
            }
        }

        /// <summary>
        /// Ends the platform check and hands its status to the action that waits for it.
        /// </summary>
        private void CompletePlatformStatusCheck(PlatformCheckStatus platformCheckStatus, bool isCancelled)
        {
            isPlatformCheckFinish = true;
            Action<PlatformCheckStatus> action = platformStateCheckAction;
            platformStateCheckAction = null;
            if (!isCancelled)
            {
                action?.Invoke(platformCheckStatus);
            }
        }

        private void PermissionOffPopupSettingsActions(PlatformCheckStatus platformCheckStatus, bool isCancelled)
        {
            CompletePlatformStatusCheck(platformCheckStatus, isCancelled);
        }

        private Task PerformAppPlatformStatusCheckAsync(List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            return PerformPlatformStatusCheckAsync(platformStateCheckAction, excludedPlatformCheckList, isResume);
        }

        private void ShowBluetoothPermissionRejectedPopup()
        {
            ShowAndroidSAndHigherBluetoothPermissionSettingsPopup();
        }

        private void OpenAppSettingsForBluetoothPermission()
        {
            CompletePlatformStatusCheck(v_PlatformStatusCheck, isCancelled: true);
            v_PlatformStateService.OpenAppSettings(null);
        }

        private void ShowPopupForPlatformStatusCheck(PopUpNames popUpName, Action<PopupButtonId> action)
        {
            v_PopUpService.GeneratePopUp(popUpName, v_PlatformStatusCheck, action);
        }

        /// <summary>
        /// The patient answered a platform-check popup: the settings button opens the settings, any
        /// other asks the phone for the permission; granted, the check runs again, refused, it ends
        /// with the failed status.
        /// </summary>
        private void ExecutePlatformStatusCheckPopupAction(PopupButtonId buttonId, PlatformCheckStatus platformCheckStatus)
        {
            Action<bool> checkAgain = isGranted => v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                if (isGranted)
                {
                    PerformAppPlatformStatusCheckAsync(new List<PlatformCheckStatus>(), false);
                }
                else
                {
                    CompletePlatformStatusCheck(platformCheckStatus, false);
                }
            });
            if (buttonId == PopupButtonId.PopupButtonSetting)
            {
                v_PlatformStateService.RequestSettings(checkAgain);
                return;
            }

            switch (platformCheckStatus)
            {
                case PlatformCheckStatus.BATTERY_OPTIMIZATION_ENABLED:
                    v_PlatformStateService.RequestForBatteryOptimizationPermission(checkAgain);
                    break;
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED:
                    v_PlatformStateService.RequestForLocationPermission(checkAgain);
                    break;
                default:
                    v_PlatformStateService.RequestForBluetoothPermission(checkAgain);
                    break;
            }
        }

        /// <summary>
        /// The Bluetooth-off popup's button takes the patient to the phone's settings; the check ends
        /// there, and runs again when the app comes back to the foreground.
        /// </summary>
        private bool HandleBluetoothPermissionOff(List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume, PopUpNames popUpName)
        {
            v_CrossPlatformService.InvokeOnMainThread(() => ShowPopupForPlatformStatusCheck(popUpName, _ =>
            {
                CompletePlatformStatusCheck(v_PlatformStatusCheck, isCancelled: true);
                v_PlatformStateService.RequestSettings(null);
            }));
            return true;
        }

        private bool HandleBatteryOptimizationEnabled()
        {
            v_CrossPlatformService.InvokeOnMainThread(() => ShowPopupForPlatformStatusCheck(PopUpNames.IgnoreBatteryOptimizationPopUp, buttonId => ExecutePlatformStatusCheckPopupAction(buttonId, PlatformCheckStatus.BATTERY_OPTIMIZATION_ENABLED)));
            return true;
        }
    }

    internal static class TaskAbortExtensions
    {
        /// <summary>
        /// Awaits the task; a cancelled task ends quietly.
        /// </summary>
        public static async Task WithAbort(this Task task)
        {
            try
            {
                await task;
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
