/*
 * Keeps the app's platform state ready for monitoring: push notification permission and
 * registration, Bluetooth, location, battery optimization and notification settings, plus logout
 * events and their popups. A platform check starts in HandleAppNotification or
 * HandleFailedPlatformStatusList and goes to PerformPlatformStatusCheckAsync. That asks
 * v_PlatformStateService for the current status, and HandlePlatformStatusCheckResult either sends
 * an Android-specific status to its own handler or finishes through CompletePlatformStatusCheck or
 * HandleResponseOnMainThread. Several handlers restart the check once the user answers a prompt.
 * The steps share platformStateCheckAction, v_PlatformStatusCheck and isPlatformCheckFinish, and
 * all popup and navigation work is sent through v_CrossPlatformService.InvokeOnMainThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using Pelvitix.PellaRel.Application.Core.Properties;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Storage;
using Serilog;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Bindable selected language, stored in the selectedLanguage field through the base
        /// class's SetProperty helper.
        /// </summary>
        public string LanguageSelectedString
        {
            get
            {
                return selectedLanguage;
            }
            set
            {
                SetProperty(ref selectedLanguage, value);
            }
        }

        /// <summary>
        /// Runs the push notification check against a new, empty AppNotification rather than a
        /// loading result, and hands the boolean outcome to the caller's action.
        /// </summary>
        public virtual async Task PerformPushNotificationPermissionCheck(Action<bool> action)
        {
            await CheckIsPlatformStatusOkForPushNotification(new AppNotification(), action);
        }

        /// <summary>
        /// Empty hook that derived view models override to start onboarding.
        /// </summary>
        public virtual void StartOnBoardingHome()
        {

        }

        /// <summary>
        /// Handles the callbacks from the loading process.
        /// </summary>
        /// <param name="result"> The result from teh evaluation.</param>
        public virtual async Task HandleLoadingProcessResult(LoadingEvaluationResult result)
        {
            // The popups are generated inside InvokeOnMainThread because they touch UI; a null
            // AppNotification yields a null dictionary, which ProcessInfoOrWarningPopups ignores.
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                ProcessInfoOrWarningPopups(result.AppNotification?.PopUpsToBeShown);
            });
        }

        /// <summary>
        /// When push notifications are off, shows the notifications-required popup and waits for
        /// the user. Only when that wait returns true does it change the loading result, so that
        /// the push-enabled state is reset to Initial and evaluated again later. If push is on, or
        /// the wait returns false, the result is left unchanged.
        /// </summary>
        private async Task IsPushNotificationsOffAndRequestAlreadyShown(LoadingEvaluationResult result)
        {
            bool isNotificationsChecked = false;

            if (IsPushNotificationOff())
            {
                logger.Information(Properties.Resources.LOG_PUSH_ENABLED_REQUEST_SHOWN);
                isNotificationsChecked = await ExecuteNotificationsRequiredPopupAction();
            }

            if (isNotificationsChecked)
            {
                // Gives the result an AppNotification with an empty PlatformStatus, so the Copy
                // call below has a status to work from.
                if (result.AppNotification == null)
                {
                    result.AppNotification = new AppNotification()
                    {
                        PlatformStatusCheckResult = new PlatformStatus()
                    };
                }

                // Resets push-enabled to Initial on the status returned by Copy(), then assigns it
                // back only while a status is present on the result.
                PlatformStatus newPlatformStatus = result.AppNotification?.PlatformStatusCheckResult?.Copy();
                newPlatformStatus?.UpdateIsPushNotificationEnabled(PlatfomStatuses.Initial, null);

                if (result.AppNotification?.PlatformStatusCheckResult != null)
                {
                    result.AppNotification.PlatformStatusCheckResult = newPlatformStatus;
                }
            }
        }

        /// <summary>
        /// True only for an enrolled patient who is not yet registered for push and whose push
        /// permission has been requested; for example, enrolled, unregistered and requested gives
        /// true, while an already registered user gets false whatever else holds.
        /// </summary>
        internal bool IsPushRegistrationValid()
        {
            if (!v_PellaRelUser.UserAccountState.IsPatientEnrolled || v_PellaRelUser.UserAccountState.IsPushNotificationRegistered)
            {
                return false;
            }

            return v_PellaRelUser.UserAccountState.PushPermissionRequested;
        }

        /// <summary>
        /// Tests the character against four Unicode ranges: Arabic (0600–06FF), Arabic Supplement
        /// (0750–077F), the first part of Arabic Presentation Forms-A (FB50–FC3F) and Arabic
        /// Presentation Forms-B (FE70–FEFC). For example, U+0628 gives true and 'A' (U+0041) gives
        /// false.
        /// </summary>
        protected bool CheckIsArabic(char aChar)
        {
            if (aChar >= 0x0600 && aChar <= 0x06FF)
            {
                return true;
            }

            if (aChar >= 0x0750 && aChar <= 0x077F)
            {
                return true;
            }

            if (aChar >= 0xFB50 && aChar <= 0xFC3F)
            {
                return true;
            }

            if (aChar >= 0xFE70 && aChar <= 0xFEFC)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a new PlatformStatus that takes every tracked field from the current one except
        /// push-enabled, which goes back to Initial. It needs result.AppNotification and its
        /// PlatformStatusCheckResult to be non-null, since both are dereferenced directly.
        /// </summary>
        private void ResetPushNotificationPlatformStatus(LoadingEvaluationResult result)
        {
            PlatformStatus currentPlatformStatus = result.AppNotification.PlatformStatusCheckResult;
            // Resolves the platform state service from the container here; it is used only to
            // supply the settings callback for Bluetooth sharing below.
            IPlatformStateService platformStateService = ApplicationContainer.Resolve<IPlatformStateService>();
            PlatformStatus newPlatformStatus = new PlatformStatus();

            newPlatformStatus.UpdateIsBackgroundFecthEnabled(currentPlatformStatus.IsBackgroundFecthEnabled);
            newPlatformStatus.UpdateIsBluetoothEnabled(currentPlatformStatus.IsBluetoothEnabled, null);
            newPlatformStatus.UpdateIsInLowPowerMode(currentPlatformStatus.IsInLowPowerMode);
            newPlatformStatus.UpdateIsInLowDataMode(currentPlatformStatus.IsInLowDataMode);
            newPlatformStatus.UpdateIsNetworkAvailable(currentPlatformStatus.IsNetworkAvailable, null);
            newPlatformStatus.UpdateIsPushNotificationEnabled(PlatfomStatuses.Initial, null);
            newPlatformStatus.UpdateIsGlobalLocationEnabled(currentPlatformStatus.IsGlobalLocationEnabled, null);
            newPlatformStatus.UpdateIsLocationPermissionEnabled(currentPlatformStatus.IsLocationPermissionEnabled, null);
            newPlatformStatus.UpdateIsBatteryOptimizationIgnoreEnabled(currentPlatformStatus.IsBatteryOptimizationIgnoreEnabled, null);
            newPlatformStatus.UpdateIsPushNotificationPermissionRequested(currentPlatformStatus.IsPushNotificationPermissionRequested);
            // Bluetooth sharing permission is the only field given a callback, OpenAppSettings;
            // the other fields that take one are passed null.
            newPlatformStatus.UpdateIsBluetoothSharingPermissionGranted(currentPlatformStatus.IsBluetoothSharingPermissionGranted, platformStateService.OpenAppSettings);

            result.AppNotification.PlatformStatusCheckResult = newPlatformStatus;
        }

        /// <summary>
        /// Returns early when the previous check has not finished and a system permission dialog is
        /// on screen, so a new check does not start over the OS prompt. Otherwise it marks the
        /// check as unfinished and restarts it with the stored platformStateCheckAction, no
        /// exclusions and isResume set to true.
        /// </summary>
        private void HandleAppNotification(AppNotification appNotification)
        {
            if (!isPlatformCheckFinish && v_PlatformStateService.IsAnySystemPermissionDialogVisible())
            {
                return;
            }

            isPlatformCheckFinish = false;
            HandleFailedPlatformStatusList(appNotification, action: platformStateCheckAction, new List<PlatformCheckStatus>(), true);
        }

        /// <summary>
        /// The push registration popup is shown only when a missed transmission should be notified
        /// and IsPushRegistrationValid holds; the await goes through WithAbort.
        /// </summary>
        private async Task IsPushNotificationRegistered()
        {
            if (IsNotifyMissedTransmission() && IsPushRegistrationValid())
            {
                await ExecutePushRegistrationPopupAction().WithAbort();
            }
        }

        /// <summary>
        /// Clears both the missed-transmission flag and its displayed flag on the application
        /// service.
        /// </summary>
        private void ResetMissedTransmission()
        {
            v_ApplicationService.IsMissedTransmissionDisplayed = false;
            v_ApplicationService.IsMissedTransmission = false;
        }

        /// <summary>
        /// Shows an informational or warning popup if applicable to be shown. Can have multiple popups to show this way.
        /// </summary>
        protected void ProcessInfoOrWarningPopups(IDictionary<PopUpNames, object> popUpsToBeShown)
        {
            // A null or empty dictionary returns at once; otherwise each entry's key and value go
            // to GeneratePopUp, in the dictionary's enumeration order.
            if (popUpsToBeShown == null || popUpsToBeShown.Count <= 0)
                return;
            foreach (var popup in popUpsToBeShown)
            {
                PopUpNames popup_key = popup.Key;
                object popup_value = popup.Value;
                v_PopUpService.GeneratePopUp(popup_key, popup_value);
            }
        }

        /// <summary>
        /// Asks the service for the failed checks, but the callback does not read that list; it
        /// runs a full check instead. A non-null action is stored so that later resumes through
        /// HandleAppNotification reuse it. The task from PerformPlatformStatusCheckAsync is not
        /// awaited, so the callback returns before the check completes.
        /// </summary>
        protected virtual void HandleFailedPlatformStatusList(AppNotification appNotification, Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume = false)
        {
            v_PlatformStateService.GetFailedPlatformStatusCheckList(appNotification.PlatformStatusCheckResult, failedPlatformStatusCheckList =>
            {
                if (action != null)
                {
                    platformStateCheckAction = action;
                }

                PerformPlatformStatusCheckAsync(action, excludedPlatformCheckList, isResume);
            });
        }

        /// <summary>
        /// Wraps the synchronous IsPushNotificationOff result in a task.
        /// </summary>
        public async Task<bool> VerifyPushNotificationPermissionOff()
        {
            return IsPushNotificationOff();
        }

        /// <summary>
        /// Shows the notifications-required popup with the notifications-disabled status, then
        /// returns the value that WaitTillPushNotificationDenied yields.
        /// IsPushNotificationsOffAndRequestAlreadyShown uses that value to decide whether to reset
        /// the push status.
        /// </summary>
        protected async Task<bool> ExecuteNotificationsRequiredPopupAction()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.NotificationsRequiredPopup, PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED);
            bool isPushClicked = await v_PlatformStateService.WaitTillPushNotificationDenied();
            return isPushClicked;
        }

        /// <summary>
        /// Keeps the navigation data in currentVMNavigationData for later use and returns a
        /// completed task.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData)
        {
            currentVMNavigationData = navigationData;
            return Task.FromResult(false);
        }

        /// <summary>
        /// Derived view models can override this; the base version only forwards to
        /// HandleAppPlatformEvent.
        /// </summary>
        public virtual void HandlePlatformEvent(PlatformEvents events)
        {
            HandleAppPlatformEvent(events);
        }

        /// <summary>
        /// Returns the culture chosen by DateTimeExtension.ApplyCultureInfo.
        /// </summary>
        public System.Globalization.CultureInfo ApplyCultureInfo()
        {
            return DateTimeExtension.ApplyCultureInfo();
        }

        /// <summary>
        /// Being async void, callers cannot await the pop from the navigation stack.
        /// </summary>
        public virtual async void GoBack()
        {
            await v_NavigationService.RemoveFromStackAsync();
        }

        public virtual void HandleReceivedPushNotifications()
        {

        }

        /// <summary>
        /// For a logged-in user, maps the event to a popup, sets the unread message count to 0,
        /// resets in-progress push state and logs out, showing that popup unless the mapping gave
        /// None. When no user is logged in, it resets push state and logs out without a popup.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public virtual void HandleApplicationLogoutEvent(ApplicationEvents applicationLogoutEvent)
        {
            logger.Information($" HandleApplicationLogoutEvent Prev:{v_ApplicationService.IsLogoutEventRaised} Cur: {applicationLogoutEvent}");

            if (v_PellaRelUser.HasUserLoggedIn())
            {
                var popupNames = GetApplicationLogoutEventPopupName(applicationLogoutEvent);
                ViewModelLocator.Resolve<IPatientMessageAggregateService>().UnreadMessageCount.OnNext(0);
                ResetInProgressPushReceived();
                if (popupNames == PopUpNames.None)
                {
                    ShowApplicationLogoutEvent(null);
                }
                else
                {
                    ShowApplicationLogoutEvent(popupNames);
                }
            }
            else
            {
                ResetInProgressPushReceived();
                ShowApplicationLogoutEvent(null);
            }
        }

        /// <summary>
        /// Any event not listed maps to None, which the caller turns into a logout without a popup.
        /// </summary>
        private PopUpNames GetApplicationLogoutEventPopupName(ApplicationEvents applicationLogoutEvent)
        {
            switch (applicationLogoutEvent)
            {
                case ApplicationEvents.DeniedTransmitterEntryPopup:
                    return PopUpNames.InvalidMonitorTypePopUp;
                case ApplicationEvents.TransmitterSwitchPopup:
                    return PopUpNames.InProgressElsewhere;
                case ApplicationEvents.DiscontinuedPatientLogout:
                    return PopUpNames.DiscontinuedPatientPopUp;
                case ApplicationEvents.SessionfailedLogout:
                    return PopUpNames.UnableToSendYourDataPopUp;
                default:
                    return PopUpNames.None;
            }
        }

        /// <summary>
        /// Logout runs on the main thread; IsLogoutEventRaised is cleared once the
        /// InvokeOnMainThread call returns.
        /// </summary>
        private void ShowApplicationLogoutEvent(object popUpToShow)
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                PerformApplicationLogout(popUpToShow);
            });
            v_ApplicationService.IsLogoutEventRaised = false;
        }

        /// <summary>
        /// Only logs the exception; no retry or user message follows.
        /// </summary>
        public void HandleReceivedPushNotificationError(Exception exception)
        {
            logger.Error(exception, @"Application failed to receive push notification");
        }

        /// <summary>
        /// A null action keeps the previously stored platformStateCheckAction. It awaits the
        /// service's status update, skipping the excluded checks, then hands the single resulting
        /// status to HandlePlatformStatusCheckResult.
        /// </summary>
        public async Task PerformPlatformStatusCheckAsync(Action<PlatformCheckStatus> platformStatusCheckAction, List<PlatformCheckStatus> excludePlatformCheckList, bool isResume = false)
        {
            if (platformStatusCheckAction != null)
            {
                platformStateCheckAction = platformStatusCheckAction;
            }

            PlatformCheckStatus platformCheckStatus = await v_PlatformStateService.UpdatePlatformStatusAsync(excludePlatformCheckList);
            HandlePlatformStatusCheckResult(platformCheckStatus, platformStatusCheckAction, excludePlatformCheckList, isResume);
        }

        /// <summary>
        /// Forwards the caller's action to the service, which supplies the list of check statuses.
        /// </summary>
        public async Task GetPlatformStatusCheckAsync(Action<List<PlatformCheckStatus>> action)
        {
            await v_PlatformStateService.GetPlatformStatusCheckResponseAsync(action);
        }

        /// <summary>
        /// Stores the status in v_PlatformStatusCheck, which popup callbacks read later, and works
        /// out the popup name first because several handlers need it. On Android, each listed
        /// status goes to its own handler, and every one of those returns true, so the generic path
        /// is skipped. On other platforms, or for unlisted statuses, success finishes the check and
        /// anything else is shown through HandleResponseOnMainThread. For example, Bluetooth
        /// disabled on a non-Android platform goes straight to HandleResponseOnMainThread.
        /// </summary>
        protected void HandlePlatformStatusCheckResult(PlatformCheckStatus platformCheckStatus, Action<PlatformCheckStatus> platformStatusCheckAction, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            v_PlatformStatusCheck = platformCheckStatus;
            PopUpNames popUpName = GetPlatformStatusCheckPopUpName(platformCheckStatus);
            bool isHandled = false;

            if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.Android)
            {
                switch (v_PlatformStatusCheck)
                {
                    case PlatformCheckStatus.BLUETOOTH_PERMISSIONS_NOT_REQUESTED:
                        isHandled = RequestForBluetoothPermission(excludedPlatformCheckList, isResume);
                        break;
                    case PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED:
                        isHandled = HandleBluetoothPermissionRejected(platformStatusCheckAction, excludedPlatformCheckList, isResume, popUpName);
                        break;
                    case PlatformCheckStatus.BLUETOOTH_PERMISSIONS_NOT_SET:
                        isHandled = HandlePermissionNotSet(excludedPlatformCheckList, isResume);
                        break;
                    case PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_DISABLED:
                        isHandled = HandleBluetoothPermissionOff(excludedPlatformCheckList, isResume, popUpName);
                        break;
                    case PlatformCheckStatus.BATTERY_OPTIMIZATION_ENABLED:
                        isHandled = HandleBatteryOptimizationEnabled();
                        break;
                    case PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED:
                        v_CrossPlatformService.InvokeOnMainThread(ShowAndroidQAndHigherLocationPermissionSettingsPopup);
                        isHandled = true;
                        break;
                    case PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED:
                        v_CrossPlatformService.InvokeOnMainThread(InitializeAppPermission);
                        isHandled = true;
                        break;
                }
            }

            if (isHandled)
            {
                return;
            }

            if (v_PlatformStatusCheck == PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS)
            {
                CompletePlatformStatusCheck(v_PlatformStatusCheck, false);
                return;
            }

            HandleResponseOnMainThread(v_PlatformStatusCheck, popUpName, platformStatusCheckAction);
        }

        /// <summary>
        /// Requests Bluetooth permission, then, whatever the response, reruns the app platform
        /// check on the main thread with the same exclusions and resume flag. It returns true at
        /// once, before the user answers.
        /// </summary>
        private bool RequestForBluetoothPermission(List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            bool shouldUserPerformPlatformCheck = true;

            v_PlatformStateService.RequestBluetoothPermission(response =>
            {
                v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    PerformAppPlatformStatusCheckAsync(excludedPlatformCheckList, isResume);
                });
            });

            return shouldUserPerformPlatformCheck;
        }

        /// <summary>
        /// Shows the Bluetooth-permission-rejected popup and reports the status as handled.
        /// </summary>
        private bool HandleBluetoothPermissionRejected(Action<PlatformCheckStatus> platformStatusCheckAction, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume, PopUpNames popUpName)
        {
            bool shouldUserPerformPlatformCheck = true;

            TakeRestAfteriOSPrompts();

            return shouldUserPerformPlatformCheck;
        }

        /// <summary>
        /// When Android permission was already requested and the in-app info modal should not be
        /// shown, it opens app settings directly. Otherwise it shows the info popup, and the user's
        /// choice goes to ExecutePlatformStatusCheckPopupAction together with v_PlatformStatusCheck
        /// as it stands at that moment. It returns true in both branches.
        /// </summary>
        private bool HandlePermissionNotSet(List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            bool shouldUserPerformPlatformCheck = true;

            if (v_PlatformStateService.HasAndroidPermissionBeenRequested && !v_PlatformStateService.ShouldShowAndroidSAndHigherBluetoothPermissionInAppModalInfo())
            {
                OpenAppSettingsForBluetoothPermission();
            }
            else
            {
                v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    ShowPopupForPlatformStatusCheck(PopUpNames.AndroidSAndHigherAppBluetoothPermissionInfoPopUp, action: action =>
                    {
                        ExecutePlatformStatusCheckPopupAction(action, v_PlatformStatusCheck);
                    });
                });
            }

            return shouldUserPerformPlatformCheck;
        }

        #region Private Functions
        /// <summary>
        /// Schedules the Bluetooth-permission-rejected popup on the main thread.
        /// </summary>
        private void TakeRestAfteriOSPrompts()
        {
            v_CrossPlatformService.InvokeOnMainThread(ShowBluetoothPermissionRejectedPopup);
        }

        #endregion
    }
}
