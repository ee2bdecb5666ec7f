using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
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
                if (failedPlatformStatusList.Contains(PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED)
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
                        ApplyLoadingEvaluationResult(result);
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
        /// Processes the app notifications which is eligible for showing pop-ups.
        /// </summary>
        /// <param name="appNotification">app notification object</param>
        private void ProcessAppNotification(AppNotification appNotification)
        {
            ProcessInfoOrWarningPopups(appNotification.PopUpsToBeShown);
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

                if (!isResume && failedPlatformStatusList.Contains(PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED))
                {
                    excludedList.Add(PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED);
                }

                failedPlatformStatusList.RemoveAll(obj => excludedList.Contains(obj));

                if (failedPlatformStatusList.Count == 0)
                {
                    failedPlatformStatusList.Add(PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS);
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
        /// Generates the given pop up and runs the platform status check again once it is closed.
        /// </summary>
        /// <param name="popUpName">pop up name from enum</param>
        /// <param name="excludedPlatformCheckList">pop up excluded list</param>
        /// <param name="isResume">observation for app is launched or resumed</param>
        public void GeneratePopup(PopUpNames popUpName, List<PlatformCheckStatus> excludedPlatformCheckList, bool isResume)
        {
            v_PopUpService.GeneratePopUp(popUpName, null, (buttonId) => PerformAppPlatformStatusCheckAsync(excludedPlatformCheckList, isResume), null);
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
