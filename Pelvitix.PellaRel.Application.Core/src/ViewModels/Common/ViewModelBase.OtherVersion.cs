/*
 * Checks the phone's platform permissions (Bluetooth, location, battery optimization, push
 * notifications), shows a popup for each failed one, and runs the check again once a permission is
 * granted. It also tests whether the remote server and the device gateway can be reached, and
 * whether the patient holds all three pump features. For the push permission after an app update,
 * it either asks the operating system or shows an alert. The check paths share two fields.
 * isPlatformCheckFinish gates HandleFailedPlatformStatusList so that only one check runs at a
 * time, and v_PlatformStatusCheck records the last refused status that RefreshPage receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using System.Net;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    // Members of another product version (pump-therapy features, a network service member this version lacks); kept out of the build.
    // Also, from ViewModelBase.PopupActions/.PushPermission/.DelayedRun: that version's copies of members the built pieces hold (ExecuteNotificationsRequiredPopupAction,
    // PerformPlatformStatusCheckAsync, HandlePlatformStatusCheckResult with its helpers, HandleFailedPlatformStatusList), and members
    // that call what this version lacks (the pump therapy release, a device manager registration, a timeout handler, a sign-in
    // timeout popup, a notification-preferences alert); nothing calls them.
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Checks if patient is unenrolled from Pds Feature using the Pds FeatureId
        /// </summary>
        internal bool IsPatientUnEnrolled()
        {
          // Starts false, so a different device type, a null feature map or any missing feature
          // all give false.
          bool isNegative = false;
          // The null test on UserFeatures comes before the Where call, so the filter never runs on
          // a missing map.
          if (GetDeviceType() == DeviceType.TandemServer && v_PellaRelUser.UserAccountState.UserFeatures != null)
          {
            // Keeps only the entries for the three pump features that matter here, read as
            // key/value pairs.
            List<PdsFeature> listOfFeatures = v_PellaRelUser.UserAccountState.UserFeatures
              .Where(item => item.Key == PdsFeatureId.RemoteBolus || item.Key == PdsFeatureId.ControlIQ || item.Key == PdsFeatureId.RemoteCorrectionBolus).ToList();

            // The list must hold exactly three entries, one per feature. If only RemoteBolus and
            // ControlIQ are present, Count is 2 and the result stays false.
            if (listOfFeatures.Count == 3)
            {
              // Every one of the three values must be true. The values true, true, false leave the
              // result false.
              if (listOfFeatures.TrueForAll(obj => (obj.Value == true)))
              {
                isNegative = true;
              }
            }
          }

          return isNegative;
        }

        /// <summary>
        /// Check if the app can reach the remote server
        /// </summary>
        /// <returns>true if app can reach server. false otherwise</returns>
        public async Task<bool> IsRemoteNetworkReachable(bool showConnectivityPopup, CancellationToken token, int reserved)
        {
            // Starts as true so that every failure path returns false. It is cleared only after
            // both awaits finish without throwing.
            var remoteErrorOccurred = true;
            try
            {
                // Success is signalled only by this call returning. A failure arrives as an
                // exception and is sorted by the catch clauses below.
                await v_NetworkService.IsRemoteNetworkReachable(token);
                // The connectivity popup is removed only after reachability is confirmed. If the
                // removal throws, the general catch reports the server as unreachable.
                await RemoveConnectivityPopup();
                remoteErrorOccurred = false;
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.RequestCanceled)
            {
                // Do not show the connectivity popup if the network request is canceled
            }
            catch (Exception e)
            {
                // Any other failure goes to the handler, which is told whether the popup may be
                // shown. The method then returns false.
                await ConnectivityIssuesHandler(showConnectivityPopup, e);
            }
            // Inverts the flag: false after a cancelled request or any exception, true only when
            // both calls succeeded.
            return !remoteErrorOccurred;
        }

        // From ViewModelBase.PopupActions.cs

        /// <summary>
        /// Shows the system notifications pop-up and completes once it is dismissed.
        /// </summary>
        /// <returns>Returns true when the pop-up has been dismissed.</returns>
        private Task<bool> ExecuteNotificationsRequiredPopupAction()
        {
            // The completion source lets the caller await the patient's button press, not just the
            // popup being shown.
            var completionSource = new TaskCompletionSource<bool>();
            // The popup service is resolved from the container here, not taken from the
            // v_PopUpService field.
            IPopUpService popUpService = ApplicationContainer.Resolve<IPopUpService>();

            // BeginInvokeOnMainThread returns at once, so the returned task reflects the popup's
            // dismissal, not the dispatch.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Whichever button is pressed, the result is true; this task never completes with
                // false.
                popUpService.GeneratePopUp(PopUpNames.NotifificationsRequiredSystemPopup, null, (popUpButtonId) =>
                {
                    // The flag is cleared before SetResult, so code that resumes after the await
                    // already sees the popup as closed.
                    this.isNotificationsSystemPopUpShown = false;
                    completionSource.SetResult(true);
                }, null);

                this.isNotificationsSystemPopUpShown = true;
            });

            // If the popup is never dismissed, this task never completes.
            return completionSource.Task;
        }

        /// <summary>
        /// Get the platform status check list
        /// </summary>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludePlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private async Task PerformPlatformStatusCheckAsync(Action<List<PlatformCheckStatus>> action, List<PlatformCheckStatus> excludePlatformCheckList, bool isResume)
        {
            // The state service calls back with its list of failed statuses. The filtering and the
            // hand-off happen inside that callback.
            await v_PlatformStateService.PlatformCheckResults((failedPlatformStatusList) =>
            {
                // Drops every status the caller excluded. The exclusion list must not be null,
                // since Contains is called on it directly.
                failedPlatformStatusList.RemoveAll(obj => excludePlatformCheckList.Contains(obj));

                // An empty list after filtering becomes a single Success entry, so the action
                // always gets at least one item. Failed [Bluetooth] with excluded [Bluetooth]
                // yields [Success].
                if (failedPlatformStatusList.Count == 0)
                {
                    failedPlatformStatusList.Add(PlatformCheckStatus.Success);
                }

                // Invoked without a null check, so a null action would throw inside the callback.
                action.Invoke(failedPlatformStatusList);
            });
        }

        /// <summary>
        /// Handle the process and error evaluation based on failed platform status.
        /// </summary>
        /// <param name="platformFailedStatus">failure platform status</param>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private void HandlePlatformStatusCheckResult(PlatformCheckStatus platformFailedStatus, Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            // Only the statuses listed below cause an action. Success and any other status fall
            // through and do nothing.
            switch (platformFailedStatus)
            {
                case PlatformCheckStatus.LaunchedAfterUpdate:
                    {
                        // After an update, the first-launch popup is shown instead of a permission
                        // prompt.
                        this.GeneratePopup(PopUpNames.InAppLaunchingForTheFirstTime, excludedPlatformCheckList, isResume);

                        break;
                    }

                case PlatformCheckStatus.Bluetooth:
                    {
                        this.HandleBluetoothPermission(action, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.Location:
                    {
                        // Once an Android permission has been asked for, the operating system is
                        // not asked again. The Bluetooth permission info popup is shown, and its
                        // button restarts the check.
                        if (v_PlatformStateService.HasAndroidPermissionBeenRequested)
                        {
                            this.GenerateBluetoothPermissionPopup(excludedPlatformCheckList, isResume);
                        }
                        else
                        {
                            // Otherwise the operating system is asked for location. Granted, the
                            // check reruns; refused, the page is refreshed with the failure.
                            this.v_PlatformStateService.RequestForLocationPermission((hasAllowed) =>
                            {
                                if (hasAllowed)
                                {
                                    // Set to true before the rerun, so the gate in
                                    // HandleFailedPlatformStatusList opens again for later checks.
                                    this.isPlatformCheckFinish = true;
                                    // Reruns with the same exclusions and resume flag, handing the
                                    // new results to HandlePlatformStatusCheckList.
                                    this.PerformPlatformStatusCheckAsync(this.HandlePlatformStatusCheckList, excludedPlatformCheckList, isResume).ConfigureAwait(true);
                                }
                                else
                                {
                                    // Records the refused status, which RefreshPage uses to show
                                    // the matching state.
                                    v_PlatformStatusCheck = PlatformCheckStatus.Location;
                                    Logger.Information(Microsoft.Maui.Controls.rzyoila2.vysdv5xf("࣫ࣜࣈ࢙࣌ࣜ࣊࣍ࣉ࣐࣐࢙࣐࢙࣓࢙࢙ࣜ࣋ࣔ࣊࣊ࣖࣗ࣊࣋ࣜࣜࣚ࣍ࣜࣝࣟࣖ࣋ࣉ࣐࣐࢙ࣜ࣋ࣔ࣊࣊ࣖࣗ\u0894࢙࣑ࣻࣕ࣌ࣜ࣍ࣖࣖ࣍ࢗ", 2233));
                                    Logger.Information("BluetoothPopUpIDontWantIt");
                                    RefreshPage(v_PlatformStatusCheck, false);
                                }
                            });
                        }

                        break;
                    }

                case PlatformCheckStatus.BatteryOptimizationAndroid:
                    {
                        // Each battery optimization variant differs only in the popup text it
                        // shows. All of them share one request-and-rerun flow.
                        this.HandleBatteryOptimizationPermission(PopUpNames.BatteryOptimizationPopUp, action, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.BatteryOptimizationAndroidForMoreThanSix:
                    {
                        this.HandleBatteryOptimizationPermission(PopUpNames.BatteryOptimizationForMoreThanSixAndroidPopUp, action, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.BatteryOptimizationAndroidForTenToThirteen:
                    {
                        this.HandleBatteryOptimizationPermission(PopUpNames.BatteryOptimizationForTenToThirteenAndroidPopUp, action, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.BatteryOptimizationAndroidForFourteenAndAbove:
                    {
                        this.HandleBatteryOptimizationPermission(PopUpNames.BatteryOptimizationForFourteenAndAboveAndroidPopUp, action, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.PushPermission:
                    {
                        // A declined push permission shows an explanatory popup; the operating
                        // system is not asked again.
                        this.GeneratePopup(PopUpNames.NotificationPermissionsDeclined, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.BatteryOptimization:
                    {
                        // The generic battery optimization status reuses the same popup as
                        // BatteryOptimizationAndroid.
                        this.HandleBatteryOptimizationPermission(PopUpNames.BatteryOptimizationPopUp, action, excludedPlatformCheckList, isResume);
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the bluetooth permission pop-up and runs the platform status check again once it is closed.
        /// </summary>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private void GenerateBluetoothPermissionPopup(List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            // Whichever button is pressed restarts the check with the same exclusions and resume
            // flag.
            MainThread.BeginInvokeOnMainThread(() => this.v_PopUpService.GeneratePopUp(PopUpNames.AndroidSAndHigherAppBluetoothPermissionInfoPopUp, null, (buttonId) => this.RestartPlatformStatusCheck(excludedPlatformCheckList, isResume), null));
        }

        /// <summary>
        /// Requests for Bluetooth permission and handles the permission.
        /// </summary>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private void HandleBluetoothPermission(Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            // The same gate as the location case: an earlier Android permission request sends the
            // patient to the info popup instead.
            if (this.v_PlatformStateService.HasAndroidPermissionBeenRequested)
            {
                this.GenerateBluetoothPermissionPopup(excludedPlatformCheckList, isResume);
            }
            else
            {
                this.v_PlatformStateService.RequestForBluetoothPermission((hasAllowed) =>
                {
                    // Set before the answer is examined, so any later check takes the info popup
                    // route, whatever the patient chose.
                    this.v_PlatformStateService.HasAndroidPermissionBeenRequested = true;

                    if (hasAllowed)
                    {
                        Logger.Information("AfterBluetoothPopUp");
                        this.isPlatformCheckFinish = true;
                        // Granted: the finish flag is reopened and the whole check reruns to find
                        // the next failed status.
                        this.PerformPlatformStatusCheckAsync(this.HandlePlatformStatusCheckList, excludedPlatformCheckList, isResume).ConfigureAwait(true);
                    }
                    else
                    {
                        // Refused: the Bluetooth status is recorded for RefreshPage; the check
                        // does not rerun.
                        this.v_PlatformStatusCheck = PlatformCheckStatus.Bluetooth;
                        Logger.Information("BluetoothPopUpI wantIt");
                        Logger.Information("BluetoothPopUpIDontWantIt");
                        this.RefreshPage(v_PlatformStatusCheck, false);
                    }
                });
            }
        }

        /// <summary>
        /// Handles the battery optimization permission.
        /// </summary>
        /// <param name="popUpName">pop up name for platform battery optimization</param>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private void HandleBatteryOptimizationPermission(PopUpNames popUpName, Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            // Any button on the popup leads to the operating system request for battery
            // optimization. The popup name only decides which text is shown.
            MainThread.BeginInvokeOnMainThread(() => this.v_PopUpService.GeneratePopUp(popUpName, null, (buttonId) => this.v_PlatformStateService.RequestForBatteryOptimizationPermission((hasAllowed) =>
            {
                if(hasAllowed)
                {
                    Logger.Information("AfterBatteryOptimizationPopUp");
                    this.isPlatformCheckFinish = true;
                    this.PerformPlatformStatusCheckAsync(this.HandlePlatformStatusCheckList, excludedPlatformCheckList, isResume).ConfigureAwait(true);
                }
                else
                {
                    Logger.Information("BatteryOptimizationPopUpI wantIt");
                    // Every variant records BatteryOptimizationAndroid on refusal, whatever popup
                    // was shown.
                    this.v_PlatformStatusCheck = PlatformCheckStatus.BatteryOptimizationAndroid;
                    Logger.Information("BluetoothPopUpIDontWantIt");
                    this.RefreshPage(v_PlatformStatusCheck, false);
                }
            }), null));
        }

        /// <summary>
        /// Navigates to the unenroll page and, when returning to the dashboard, shows the upload toaster for the feature.
        /// </summary>
        /// <param name="pdsFeatureId">pds feature id</param>
        public void ReleasePumpTherapy(PdsFeatureId? pdsFeatureId)
        {
            // If the feature list is null or has no entry for the id, pdsFeature stays null and no
            // toaster is shown later.
            var pdsFeature = v_PatientDataService.PdsFeatureData.PdsFeatures?.Find(obj => obj.Key == pdsFeatureId);

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Navigation is started without being awaited. The checks below read
                // CurrentPageViewModel right after.
                v_NavigationService.NavigateToAsync<UnenrollViewModel>(null, true, true);

                // if current page belongs to data sharing, then navigate to main dashboard page
                if (v_NavigationService.CurrentPageViewModel.GetType().Namespace.Equals(typeof(DataSummaryViewModel).Namespace))
                {
                    // Pops back to the tabbed dashboard, but only when the current page lies in
                    // the same namespace as the data summary page.
                    v_NavigationService.RemoveUpToAsync<MainTabbedPageViewModel>();

                    // if dashboard is the last page, add a toaster message
                    MainTabbedPageViewModel mainTabbedPage = v_NavigationService.CurrentPageViewModel as MainTabbedPageViewModel;

                    // The toaster needs both the dashboard as current page and a matching feature
                    // entry.
                    if (mainTabbedPage != null && pdsFeature != null)
                    {
                        mainTabbedPage.DashboardPageViewModel.DisplayUploadSuccessToaster();
                    }
                }
            });
        }

        // From ViewModelBase.PushPermission.cs

        #region Private Properties

        private async Task<bool> WaitForNetworkStatusResponse(CancellationToken token, bool showConnectivityPopup = false)
        {
            try
            {
                // Ping-based reachability of the regional device gateway; a cancelled token
                // surfaces as the catch below.
                var isReachable = await IsDeviceGatewayReachable(token);
                // The method returns false when ShowSignInTimeoutPopUpForAPI returns false or the
                // gateway is unreachable. Only when both tests pass does it fall through to true.
                if (!ShowSignInTimeoutPopUpForAPI() || !isReachable)
                {
                    if (showConnectivityPopup)
                    {
                        // The sign-in waiting popup is closed first, so the connectivity popup
                        // does not stack on it. PopUpName records which one is shown.
                        v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
                        v_PopUpService.GeneratePopUp(PopUpNames.NetworkConnectivityPopUp, this);
                        PopUpName = PopUpNames.NetworkConnectivityPopUp;
                    }
                    return false;
                }

            }
            catch (OperationCanceledException ex)
            {
                // A cancellation is only logged and then falls through to return true.
                Logger.Error(ex, "WaitForNetworkStatusResponse - Task cancelled");
            }
            return true;
        }

        private async Task<bool> IsDeviceGatewayReachable(CancellationToken token)
        {
            // The gateway URL is chosen by the clinic region stored in the account state.
            var deviceGatewayUrl = v_PellaRelUser.GetDeviceGatewaysUrlByRegion(v_PellaRelUser.UserAccountState.ClinicLocation);

            var isReachable = false;
            // An empty or null URL skips the ping and reports the gateway as unreachable.
            if (!string.IsNullOrEmpty(deviceGatewayUrl))
            {
                // The ping runs on the thread pool. A token that is already cancelled stops the
                // task before it starts and throws OperationCanceledException to the caller.
                await Task.Run(async () =>
                {
                    var hostname = deviceGatewayUrl;
                    Ping pingSender = new Ping();

                    // Only IPStatus.Success counts; every other status, even after retries, leaves
                    // isReachable false.
                    var iPStatus = await TimeOutHandler.RetryNetworkRequest(pingSender, hostname);
                    if (iPStatus == IPStatus.Success)
                    {
                        isReachable = true;
                    }
                }, token);
            }
            return isReachable;
        }
        #endregion

        protected async Task HandleAppRegistrationStatusWhenNotALaunchAfterUpdate(LoadingEvaluationResult result)
        {
            // A fresh platform state is taken first, because its push status feeds the condition
            // below.
            var platformCheckResult = await v_PlatformStateService.PerformPlatformStateCheck();

            // The permission prompt is needed when a rationale must be shown, or when the app was
            // updated, push permission was never requested and push is off.
            if (v_PlatformStateService.ShouldShowRationalPermissionForAppNotification() ||
             (v_PellaRelUser.UserAccountState.IsAppLaunchedAfterAppUpdate && !v_PellaRelUser.UserAccountState.PushPermissionRequested && platformCheckResult.IsPushNotificationEnabled == PlatfomStatuses.False))
            {
                InvokeAppNotificationsPermissionRequired(result);
            }
            else if (result != null)
            {
                // Scenario: not an app relaunched case after an update 
                await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
                // Otherwise push permission is recorded as requested before the notification is
                // registered with the manager.
                HandleAppRegistrationIntoMELVARIAManager(result.AppNotification);
            }
        }
        protected async Task HandleFailedPlatformStatusList(Action<PlatformCheckStatus> platformStatusCheckAction, List<PlatformCheckStatus> excludePlatformCheckList = null, bool isResume = false)
        {
            // Returns when a check is already running. The completion paths set
            // isPlatformCheckFinish back to true.
            if (!isPlatformCheckFinish)
            {
                return;
            }

            Logger.Information(PopupConstant.PopUpIsClose);
            // Closes the gate before any await, so a second call arriving during the check returns
            // at once.
            isPlatformCheckFinish = false;

            // A null action keeps the stored one, so a call without an action reuses the last
            // caller's callback.
            if (platformStatusCheckAction != null)
            {
                _platformStatusCheckTask = platformStatusCheckAction;
            }
            // A fresh platform state is read each time instead of relying on a cached one.
            var checkResult = await ApplicationContainer.Resolve<IPlatformStateService>().PerformPlatformStateCheck();

            // A new notification carries only this check result; the overload below works from it.
            AppNotification appNotificationTemp = new AppNotification();
            appNotificationTemp.PlatformStatusCheckResult = checkResult;



            // The overload taking the notification is called without being awaited.
            HandleFailedPlatformStatusList(appNotificationTemp,
                    _platformStatusCheckTask,
                    excludePlatformCheckList, isResume);
        }
        protected async Task HandlePushNotificationLaunchAfterUpdate(LoadingEvaluationResult result)
        {
            if (result.AppNotification.IsPushNotificationDisabled)
            {
                // On iOS a popup is shown; on other platforms the full enable-notifications flow
                // is awaited.
                if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
                {
                    HandlePopupWhenNotiticationDisabled(result);
                }
                else
                {
                    await ShowAlertToEnableNotificationsCompleteFlow(result);
                }
            }
            else
            {
                // Push is registered only when ShouldWaitForCheckingOSVersionResult returns true.
                // The manager registration and the return to onboarding happen either way.
                if (ShouldWaitForCheckingOSVersionResult()) ApplicationContainer.Resolve<IPlatformService>().RegisterPush();

                HandleAppRegistrationIntoMELVARIAManager(result.AppNotification);

                await PopToOnboardingPage();
            }
        }
        protected async Task TriggerAskingPushNotificationPermissionFromOSIfNeeded(LoadingEvaluationResult result)
        {
            // On Android T or higher, the failed-status list drives the permission request. This
            // returns early without registering push or updating the account flags.
            if (v_PlatformStateService.IsAndroidTorHigher())
            {
                v_PlatformStateService.GetFailedPlatformStatusCheckList(result.AppNotification.PlatformStatusCheckResult, status =>
                    HandleFailedPlatformStatusList(result.AppNotification, status));

                return;
            }

            // The order matters: the permission check, then push registration, then the requested
            // flag, the manager registration, and last the after-update flag is cleared.
            await VerifyPushNotificationPermissionOff();

            ApplicationContainer.Resolve<IPlatformService>().RegisterPush();

            await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
            HandleAppRegistrationIntoMELVARIAManager(result.AppNotification);
            await v_PellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(false);
        }

        // From ViewModelBase.DelayedRun.cs

        private async Task<bool> DisplayAlertToFillUserPrefereceIfNotFilled()
        {
            var userObj = ViewModelLocator.Resolve<IPellaRelUser>();
            PlatformStatus platformStatus = await ViewModelLocator.Resolve<IPlatformStateService>().PerformPlatformStateCheck();
            var completionSource = new TaskCompletionSource<bool>();

            // The preferences alert appears only for a logged-in patient with notifications
            // enabled who did not sign in through the clinic link.
            if (userObj.HasUserLoggedIn() && platformStatus.IsPushNotificationEnabled == PlatfomStatuses.Enabled
                && !IsLoginToPelvitixCarelink)
            {
                Action<PopupButtonId> executeSuccess = (popUpButtonId) =>
                {
                    // The secondary button hands the completion source on; any other button answers no.
                    if (popUpButtonId == PopupButtonId.SecondaryButton)
                    {
                        PerformSuccessAction(completionSource);
                    }
                    else
                    {
                        completionSource.SetResult(false);
                    }
                };

                var popUpService = ViewModelLocator.Resolve<IPopUpService>();
                if (popUpService != null)
                {
                    // The popup is shown on the main thread; the result comes only from the button
                    // callback above.
                    _ = v_CrossPlatformService.InvokeOnMainThread(() => popUpService.DisplayAlertToFillNotificationPreferencesPopUp(executeSuccess));
                }
            }
            else
            {
                // When the conditions are not met, the answer is true at once and no popup is
                // shown.
                completionSource.SetResult(true);
            }

            // Waits for a button press, or returns the immediate answer from the branch above.
            return await completionSource.Task;
        }
    }
}
