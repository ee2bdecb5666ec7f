/*
 * Resets the notification data on the evaluation result to an AppNotification with no status-check
 * result and the push flag false. It then passes the result straight to the next evaluator.
 */
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Serilog;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class ResetPlatformStatusEvaluator : Evaluator
    {
        public ResetPlatformStatusEvaluator()
        {
        }

        protected override ILogger Logger
        {
            get
            {
                return Log.Logger.ForContext("SourceContext", "Platform", false);
            }
        }

        public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            evaluationResult.AppNotification = new AppNotification() { PlatformStatusCheckResult = null, IsPushNotificationDisabled = false };
            // The successor's task is returned without being awaited, so its outcome and any
            // exception go directly to this method's caller.
            return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
        }
    }
}
