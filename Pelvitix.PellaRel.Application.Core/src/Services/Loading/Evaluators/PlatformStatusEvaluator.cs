/*
 * Runs a platform state check, copies the push-notification status to the application service, and
 * stores the check result plus a push-prompt flag on the evaluation result. It then hands the
 * result to the next evaluator in the chain. The flag depends on the mobile platform, on whether
 * navigation is Idle, and on whether push permission has already been requested.
 */
using Serilog;
using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration.Cartridges;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.UserManagement.Model;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class PlatformStatusEvaluator : Evaluator
    {
        /// <summary>
        /// Resolved once in the constructor through ViewModelLocator, so the service must be
        /// registered before this evaluator is built.
        /// </summary>
        private readonly IPlatformStateService _platformStateService;

        public PlatformStatusEvaluator()
        {
            _platformStateService = ViewModelLocator.Resolve<IPlatformStateService>();
        }

        protected override ILogger Logger
        {
            get
            {
                return Log.Logger.ForContext("SourceContext", "Platform", false);
            }
        }

        public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            Logger.Information("PlatformStatusEvaluator started");
            Logger.Information("Platform state check started within Platform Status evaluator");

            // Every later decision in this method uses this result, and the result itself is
            // stored on the evaluation result at the end.
            var platformStatus = await _platformStateService.PerformPlatformStateCheck();

            var applicationService = ViewModelLocator.Resolve<IApplicationService>();

            // Any status other than Disabled, including Enabled, sets IsPushEnabled to true.
            if (platformStatus.IsPushNotificationEnabled == PlatfomStatuses.Disabled)
            {
                Logger.Information("Push Notification is disabled");
                applicationService.IsPushEnabled = false;
            }
            else
            {
                applicationService.IsPushEnabled = true;
            }

            Logger.Information("Push Notification Status Check Completed");

            if (platformStatus.IsBackgroundFecthEnabled == PlatfomStatuses.Disabled)
            {
                Logger.Information("Background refresh is disabled. Current application state = {State}");
            }

            // On Android this is true only when navigation is not Idle, permission has not been
            // requested, and push is Disabled. For example, Android with a non-Idle action, the
            // flag false and push Disabled gives true. On any other platform this expression is
            // false.
            var isFirstInstallOrAppUpdate = v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.Android && evaluationResult.NavigationAction != NavigationAction.Idle
                                            && !v_PellaRelUser.UserAccountState.PushPermissionRequested && platformStatus.IsPushNotificationEnabled == PlatfomStatuses.Disabled;

            // Handling the scenario where the user denies permission, but later proceeds to re-enable the push permission
            if (!v_PellaRelUser.UserAccountState.PushPermissionRequested &&
                platformStatus.IsPushNotificationEnabled == PlatfomStatuses.Enabled)
            {
                // Awaited before the flag is read again below.
                await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
            }

            // On other platforms with a non-Idle action, the value follows only the requested
            // flag, whatever the current push status. With Idle navigation the false value from
            // above stays.
            if (v_CrossPlatformService.GetMobilePlatform() != MobilePlatform.Android && evaluationResult.NavigationAction != NavigationAction.Idle)
                isFirstInstallOrAppUpdate = !v_PellaRelUser.UserAccountState.PushPermissionRequested;

            // IsPushNotificationDisabled takes the computed prompt flag, not the raw push status.
            evaluationResult.AppNotification = new AppNotification() { PlatformStatusCheckResult = platformStatus, IsPushNotificationDisabled = isFirstInstallOrAppUpdate };

            // With no successor the chain ends here and the updated result is returned.
            if (successor != null)
            {
                return await successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
            }
            else
            {
                return evaluationResult;
            }
        }
    }
}
