using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.ApplicationModel;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    /// <summary>
    /// ViewModel Base contain all the properties and methods which are required by other inherited viewmodels.
    /// </summary>
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Runs the platform status check and shows the notifications required pop-up when push permission is the only failed check.
        /// </summary>
        /// <param name="result">loading evaluation result</param>
        private void HandleNotificationsPermissionCheck(LoadingEvaluationResult result)
        {
            v_PlatformStateService.PlatformCheckResults(async (failedPlatformStatusList) =>
            {
                // if other checks besides push permission have failed, the notifications pop-up is not shown
                if (failedPlatformStatusList.Contains(PlatformCheckStatus.PushPermission)
                    && failedPlatformStatusList.Count > 1)
                {
                    return;
                }

                await ProcessPopupAndAppNotificationAsync(result);
            });
        }

        /// <summary>
        /// Shows the notifications required pop-up and processes the app notification afterwards.
        /// </summary>
        /// <param name="result">loading evaluation result</param>
        private Task ProcessPopupAndAppNotificationAsync(LoadingEvaluationResult result)
        {
            return MainThread.InvokeOnMainThreadAsync(() => v_PopUpService.GeneratePopUp(PopUpNames.NotificationsRequiredPopup, null, async (buttonId) =>
            {
                bool hasAllowedPushPermission = await ExecuteNotificationsRequiredPopupAction();

                await v_PellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(false);
                await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);

                if (hasAllowedPushPermission)
                {
                    if (result is not null)
                    {
                        ProcessEvaluationResultPopups(result);
                    }

                    ApplicationContainer.Resolve<IPlatformService>().RegisterPush();
                }

                if (result is not null)
                {
                    ProcessAppNotification(result.AppNotification);
                }
            }, null));
        }

        /// <summary>
        /// Shows the system notifications pop-up and completes once it is dismissed.
        /// </summary>
        /// <returns>Returns true when the pop-up has been dismissed.</returns>
        private Task<bool> ExecuteNotificationsRequiredPopupAction()
        {
            var completionSource = new TaskCompletionSource<bool>();
            IPopUpService popUpService = ApplicationContainer.Resolve<IPopUpService>();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                popUpService.GeneratePopUp(PopUpNames.NotifificationsRequiredSystemPopup, null, (popUpButtonId) =>
                {
                    this.isNotificationsSystemPopUpShown = false;
                    completionSource.SetResult(true);
                }, null);

                this.isNotificationsSystemPopUpShown = true;
            });

            return completionSource.Task;
        }

        /// <summary>
        /// Processes the app notifications which is eligible for showing pop-ups.
        /// </summary>
        /// <param name="appNotification">app notification object</param>
        private void ProcessAppNotification(AppNotification appNotification)
        {
            appNotification.PopUpsToBeShown.ForEach((obj) => ProcessInfoOrWarningPopups(appNotification.PopUpsToBeShown));
        }

        /// <summary>
        /// Check for platform status check
        /// </summary>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        public void HandlePlatformStatusCheckResult(Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            v_PlatformStateService.PlatformCheckResults((failedPlatformStatusList) =>
            {
                List<PlatformCheckStatus> excludedList = excludedPlatformCheckList;

                if (!isResume && failedPlatformStatusList.Contains(PlatformCheckStatus.PushPermission))
                {
                    excludedList.Add(PlatformCheckStatus.PushPermission);
                }

                failedPlatformStatusList.RemoveAll(obj => excludedList.Contains(obj));

                if (failedPlatformStatusList.Count == 0)
                {
                    failedPlatformStatusList.Add(PlatformCheckStatus.Success);
                }

                this.HandlePlatformStatusCheckResult(failedPlatformStatusList[0], action, excludedList, isResume);
            });
        }

        /// <summary>
        /// Re-initializes the navigation with the sign up sign in page.
        /// </summary>
        /// <param name="popUpToShow">pop up to show on the sign up sign in page</param>
        public void ReInitializeToSignUpSignIn(object popUpToShow)
        {
            MainThread.BeginInvokeOnMainThread(() => v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(popUpToShow));
        }

        /// <summary>
        /// Get the platform status check list
        /// </summary>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludePlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private async Task PerformPlatformStatusCheckAsync(Action<List<PlatformCheckStatus>> action, List<PlatformCheckStatus> excludePlatformCheckList, bool isResume)
        {
            await v_PlatformStateService.PlatformCheckResults((failedPlatformStatusList) =>
            {
                failedPlatformStatusList.RemoveAll(obj => excludePlatformCheckList.Contains(obj));

                if (failedPlatformStatusList.Count == 0)
                {
                    failedPlatformStatusList.Add(PlatformCheckStatus.Success);
                }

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
            switch (platformFailedStatus)
            {
                case PlatformCheckStatus.LaunchedAfterUpdate:
                    {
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
                        if (v_PlatformStateService.HasAndroidPermissionBeenRequested)
                        {
                            this.GenerateBluetoothPermissionPopup(excludedPlatformCheckList, isResume);
                        }
                        else
                        {
                            this.v_PlatformStateService.RequestForLocationPermission((hasAllowed) =>
                            {
                                if (hasAllowed)
                                {
                                    this.isPlatformCheckFinish = true;
                                    this.PerformPlatformStatusCheckAsync(this.HandlePlatformStatusCheckList, excludedPlatformCheckList, isResume).ConfigureAwait(true);
                                }
                                else
                                {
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
                        this.GeneratePopup(PopUpNames.NotificationPermissionsDeclined, excludedPlatformCheckList, isResume);
                        break;
                    }

                case PlatformCheckStatus.BatteryOptimization:
                    {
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
            MainThread.BeginInvokeOnMainThread(() => this.v_PopUpService.GeneratePopUp(PopUpNames.AndroidSAndHigherBluetoothPermissionPopUp, null, (buttonId) => this.RestartPlatformStatusCheck(excludedPlatformCheckList, isResume), null));
        }

        /// <summary>
        /// Requests for Bluetooth permission and handles the permission.
        /// </summary>
        /// <param name="action">the method invokes when it need to handle check</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        private void HandleBluetoothPermission(Action<PlatformCheckStatus> action, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            if (this.v_PlatformStateService.HasAndroidPermissionBeenRequested)
            {
                this.GenerateBluetoothPermissionPopup(excludedPlatformCheckList, isResume);
            }
            else
            {
                this.v_PlatformStateService.RequestForBluetoothPermission((hasAllowed) =>
                {
                    this.v_PlatformStateService.HasAndroidPermissionBeenRequested = true;

                    if (hasAllowed)
                    {
                        Logger.Information("AfterBluetoothPopUp");
                        this.isPlatformCheckFinish = true;
                        this.PerformPlatformStatusCheckAsync(this.HandlePlatformStatusCheckList, excludedPlatformCheckList, isResume).ConfigureAwait(true);
                    }
                    else
                    {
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
                    this.v_PlatformStatusCheck = PlatformCheckStatus.BatteryOptimizationAndroid;
                    Logger.Information("BluetoothPopUpIDontWantIt");
                    this.RefreshPage(v_PlatformStatusCheck, false);
                }
            }), null));
        }

        /// <summary>
        /// Generates the given pop up and runs the platform status check again once it is closed.
        /// </summary>
        /// <param name="popUpName">pop up name from enum</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        public void GeneratePopup(PopUpNames popUpName, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            v_PopUpService.GeneratePopUp(popUpName, null, (buttonId) => RestartPlatformStatusCheck(excludedPlatformCheckList, isResume), null);
        }

        /// <summary>
        /// Navigates to the unenroll page and, when returning to the dashboard, shows the upload toaster for the feature.
        /// </summary>
        /// <param name="pdsFeatureId">pds feature id</param>
        public void ReleasePumpTherapy(PdsFeatureId? pdsFeatureId)
        {
            var pdsFeature = v_PatientDataService.PdsFeatureData.PdsFeatures?.Find(obj => obj.Key == pdsFeatureId);

            MainThread.BeginInvokeOnMainThread(() =>
            {
                v_NavigationService.NavigateToAsync<UnenrollViewModel>(null, true, true);

                // if current page belongs to data sharing, then navigate to main dashboard page
                if (v_NavigationService.CurrentPageViewModel.GetType().Namespace.Equals(typeof(DataSummaryViewModel).Namespace))
                {
                    v_NavigationService.RemoveUpToAsync<MainTabbedPageViewModel>();

                    // if dashboard is the last page, add a toaster message
                    MainTabbedPageViewModel mainTabbedPage = v_NavigationService.CurrentPageViewModel as MainTabbedPageViewModel;

                    if (mainTabbedPage != null && pdsFeature != null)
                    {
                        mainTabbedPage.DashboardPageViewModel.DisplayUploadSuccessToaster();
                    }
                }
            });
        }

        /// <summary>
        /// Handle UI action when give path to back
        /// </summary>
        /// <param name="popupName">popup name</param>
        /// <param name="obj">object that needs to be passed to View</param>
        /// <param name="errorCode">errorCode that needs to be passed to View</param>
        public void HandleBackPathActions(PopUpNames popupName, object obj, ErrorCodeContainer errorCode)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                v_PopUpService.ClosePopUp();
                v_PopUpService.GeneratePopUp(popupName, obj, null, errorCode);
            });
        }
    }
}
