using Pelvitix.PellaRel.Application.Core.Enum;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Network;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Constants;
using Pelvitix.PellaRel.Infrastructure.Common.DatabaseModel;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Logger = Pelvitix.PellaRel.Infrastructure.Logging.PellaRelLogProvider;
using Pelvitix.PellaRel.Infrastructure.Utilities.JWTDecoder;
using System.Runtime.CompilerServices;
using Pelvitix.PellaRel.Application.Core.ViewModels.Onboarding;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Pelvitix.PellaRel.Application.Core.ViewModels.Engagement;
using Pelvitix.PellaRel.Application;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.NotificationPermisionRedirection;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.Device;
using Microsoft.Extensions.Logging;
using System.Net.NetworkInformation;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        #region Private Properties

        private async Task<bool> WaitForNetworkStatusResponse(CancellationToken token, bool showConnectivityPopup = false)
        {
            try
            {
                var isReachable = await IsDeviceGatewayReachable(token);
                if (!ShowSignInTimeoutPopUpForAPI() || !isReachable)
                {
                    if (showConnectivityPopup)
                    {
                        v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
                        v_PopUpService.GeneratePopUp(PopUpNames.NetworkConnectivityPopUp, this);
                        PopUpName = PopUpNames.NetworkConnectivityPopUp;
                    }
                    return false;
                }

            }
            catch (OperationCanceledException ex)
            {
                Logger.Error(ex, "WaitForNetworkStatusResponse - Task cancelled");
            }
            return true;
        }

        private async Task<bool> IsDeviceGatewayReachable(CancellationToken token)
        {
            var deviceGatewayUrl = v_PellaRelUser.GetDeviceGatewaysUrlByRegion(v_PellaRelUser.UserAccountState.ClinicLocation);

            var isReachable = false;
            if (!string.IsNullOrEmpty(deviceGatewayUrl))
            {
                await Task.Run(async () =>
                {
                    var hostname = deviceGatewayUrl;
                    Ping pingSender = new Ping();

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

        #region Protected methods
        protected async Task HandleAppRegistrationStatusWhenNotALaunchAfterUpdate(LoadingEvaluationResult result)
        {
            var platformCheckResult = await v_PlatformStateService.PerformPlatformStateCheck();

            if (v_PlatformStateService.ShouldShowRationalPermissionForAppNotification() ||
             (v_PellaRelUser.UserAccountState.IsAppLaunchedAfterAppUpdate && !v_PellaRelUser.UserAccountState.PushPermissionRequested && platformCheckResult.IsPushNotificationEnabled == PlatfomStatuses.False))
            {
                InvokeAppNotificationsPermissionRequired(result);
            }
            else if (result != null)
            {
                // Scenario: not an app relaunched case after an update 
                await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
                HandleAppRegistrationIntoMELVARIAManager(result.AppNotification);
            }
        }
        protected async Task HandleFailedPlatformStatusList(Action<PlatformCheckStatus> platformStatusCheckAction, List<PlatformCheckStatus> excludePlatformCheckList = null, bool isResume = false)
        {
            if (!isPlatformCheckFinish)
            {
                return;
            }

            Logger.Information(PopupConstant.PopUpIsClose);
            isPlatformCheckFinish = false;

            if (platformStatusCheckAction != null)
            {
                _platformStatusCheckTask = platformStatusCheckAction;
            }
            var checkResult = await ApplicationContainer.Resolve<IPlatformStateService>().PerformPlatformStateCheck();

            AppNotification appNotificationTemp = new AppNotification();
            appNotificationTemp.PlatformStatusCheckResult = checkResult;



            HandleFailedPlatformStatusList(appNotificationTemp,
                    _platformStatusCheckTask,
                    excludePlatformCheckList, isResume);
        }
        protected async Task HandlePushNotificationLaunchAfterUpdate(LoadingEvaluationResult result)
        {
            if (result.AppNotification.IsPushNotificationDisabled)
            {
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
                if (ShouldWaitForCheckingOSVersionResult()) ApplicationContainer.Resolve<IPlatformService>().RegisterPush();

                HandleAppRegistrationIntoMELVARIAManager(result.AppNotification);

                await PopToOnboardingPage();
            }
        }
        protected async Task TriggerAskingPushNotificationPermissionFromOSIfNeeded(LoadingEvaluationResult result)
        {
            if (v_PlatformStateService.IsAndroidTorHigher())
            {
                v_PlatformStateService.GetFailedPlatformStatusCheckList(result.AppNotification.PlatformStatusCheckResult, status =>
                    HandleFailedPlatformStatusList(result.AppNotification, status));

                return;
            }

            await VerifyPushNotificationPermissionOff();

            ApplicationContainer.Resolve<IPlatformService>().RegisterPush();

            await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
            HandleAppRegistrationIntoMELVARIAManager(result.AppNotification);
            await v_PellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(false);
        }
        protected async Task CheckPushNotificationPermission(Action<bool> action)
        {
            _pushNotificationPermissionAction = action;

            if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.Android &&
                !v_PlatformStateService.IsAndroidTorHigher())
            {
                await VerifyPushNotificationPermissionOff();
                await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
                _pushNotificationPermissionAction?.Invoke(true);
                return;
            }

            var platformCheckResult = await v_PlatformStateService.PerformPlatformStateCheck();
            IPellaRelUser pellaRelUser = ViewModelLocator.Resolve<IPellaRelUser>();
            if (pellaRelUser.UserAccountState.IsAppLaunchedAfterAppUpdate && !pellaRelUser.UserAccountState.PushPermissionRequested && platformCheckResult.IsPushNotificationEnabled == PlatfomStatuses.False)
            {
                await v_PellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(false);
                if (v_PopUpService != null)
                {
                    v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.ClosePopUp(PopUpNames.NotificationPopupIOS));
                }
            }
            else
            {
                await ExecuteNotificationsRequiredPopupAction();
            }
        }

        #endregion
    }
}
