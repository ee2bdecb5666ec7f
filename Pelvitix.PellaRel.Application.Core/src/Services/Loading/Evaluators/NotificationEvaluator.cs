#region Using namespaces

using System;
using System.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Serilog;

#endregion

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class NotificationEvaluator : Evaluator
    {
        protected override ILogger Logger => Serilog.Log.Logger.ForContext("SourceContext", nameof(NotificationEvaluator), false);

        /// <summary>
        /// Subclasses must override this method to implement their evaluation logic.
        /// </summary>
        /// <param name="evaluationResult">The current state of the loading process.</param>
        /// <param name="isLaunchNotResume">The current state of the loading process.</param>
        /// <returns>
        ///   <para>
        /// A <see cref="LoadingEvaluationResult"/> indicating the newly determined launch state.
        /// </para>
        ///   <para>
        /// To allow the next evaluator in the chain to modify the state,
        ///   <c>await successor.EvaluateStatus(evaluationResult);</c> and return the NAVIGATION_ACTION.
        ///   See the other evaluators for examples.
        ///   </para>
        /// </returns>
        public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            var applicationService = ViewModelLocator.Resolve<IApplicationService>();

            if (evaluationResult is LoadingEvaluationResultExtended extendedEvaluationResult && extendedEvaluationResult.Messages.Any())
            {
                // if any message is present then it's an app notification, so short-circuit
                Logger.Information("[Loading] Notification present, routing to Inbox");
                await Task.Run(() => HandleMissedTransmission(evaluationResult, applicationService));
                evaluationResult.AppNotification =
                    new AppNotification
                    {
                        PlatformStatusCheckResult = null,
                        IsPushNotificationDisabled = false
                    };
                return evaluationResult;
            }

            evaluationResult.AppNotification ??= new AppNotification();

            await Task.Run(() => HandleMissedTransmission(evaluationResult, applicationService));

            Logger.Debug("navigating to {0}", evaluationResult.NavigationAction);
            Logger.Debug("using injected appNoti Check {0}", evaluationResult.AppNotification.PlatformStatusCheckResult);
            Logger.Debug("using injected push Check {0}", evaluationResult.AppNotification.IsPushNotificationDisabled);

            // Missed transmission notification is always shown on resume.
            // IsMissedTransmissionDisplayed boolean is reinitialized to false on app launch.
            if (isLaunchNotResume)
            {
                applicationService.IsMissedTransmissionDisplayed = false;
            }

            return successor is not null
                       ? await successor.EvaluateStatus(evaluationResult, isLaunchNotResume)
                       : evaluationResult;
        }

        private void HandleMissedTransmission(LoadingEvaluationResult evaluationResult, IApplicationService applicationService)
        {
            if (evaluationResult?.CareLinkCartridge == null || evaluationResult.CareLinkCartridge.DeviceType == DeviceType.Orion)
            {
                return;
            }

            var deviceMonitor = applicationService.GetDeviceMotitorByDeviceCommunicationId(evaluationResult.CareLinkCartridge.DeviceCommunicationId);

            if (deviceMonitor is IOrionDeviceMonitor orionDeviceMonitor)
            {
                if (orionDeviceMonitor.IsManualTransmissionInProgress)
                {
                    return;
                }
            }
            else
            {
                Logger.Information("HandleMissedTransmission only for guardians or pumps: {@0}...",
                    evaluationResult.CareLinkCartridge.DeviceCommunicationId, deviceMonitor);
            }

            if (evaluationResult.DeviceCommunicationStatus != null)
            {
                Logger.Information("[Notification Missed] MissedTransmission = {missedTransmission}",
                    evaluationResult.DeviceCommunicationStatus.MissedTransmission);

                applicationService.IsMissedTransmission = evaluationResult.DeviceCommunicationStatus.MissedTransmission;
            }
        }
    }
}
