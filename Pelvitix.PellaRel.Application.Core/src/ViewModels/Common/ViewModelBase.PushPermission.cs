/*
 * Decides, when push permission is checked, whether to only record the request, to dismiss the
 * permission-off popup, or to run the notifications-required popup action. On Android, when
 * IsAndroidTorHigher returns false, it verifies the permission-off state, records that permission
 * was requested and reports true to the caller's callback. Every other case goes through the
 * platform state check and the user's account state instead.
 */
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Constants;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using System.Runtime.CompilerServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Pelvitix.PellaRel.Application;
using Microsoft.Extensions.Logging;
using System.Net.NetworkInformation;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Callback of the latest CheckPushNotificationPermission call; each call overwrites it,
        /// and in this method it is invoked only on the Android path.
        /// </summary>
        private Action<bool> _pushNotificationPermissionAction;

        #region Protected methods
        protected async Task CheckPushNotificationPermission(Action<bool> action)
        {
            _pushNotificationPermissionAction = action;

            // Both checks must hold, so any non-Android platform, or Android where
            // IsAndroidTorHigher returns true, goes on to the platform state check.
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
            // Only a launch after an update, with no earlier request and push disabled, takes this
            // branch. Clearing the update flag means the next check falls through to the popup
            // action.
            if (pellaRelUser.UserAccountState.IsAppLaunchedAfterAppUpdate && !pellaRelUser.UserAccountState.PushPermissionRequested && platformCheckResult.IsPushNotificationEnabled == PlatfomStatuses.Disabled)
            {
                await v_PellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(false);
                if (v_PopUpService != null)
                {
                    v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.ClosePopUp(PopUpNames.NotificationPermissionOffPopup));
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
