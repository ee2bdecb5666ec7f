/*
 * Looks for one non-dismissible notification message that applies now and, if it finds one, passes
 * it to the next evaluator inside an extended result tagged as a non-dismissible card. Every path,
 * including a failed continuation check or no match, forwards to the successor, so this step only
 * enriches the result and never ends the chain.
 */
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Domain.UserManagement.UserManagementConstants;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class NonDismissibleNotificationCardEvaluator : Evaluator
    {
        protected override ILogger Logger => Log.Logger.ForContext(nameof(NonDismissibleNotificationCardEvaluator), string.Empty, false);

        public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            Logger.Information("Start :: NonDismissibleNotificationCardEvaluator");

            // When the base check fails, the message lookup is skipped and the original result
            // moves on untouched.
            if (!ShouldNotificationCardEvaluationContinuationCheckResult(evaluationResult))
            {
                Logger.Information("NonDismissibleNotificationCardEvaluator : Failed ShouldNotificationCardEvaluationContinuationCheckResult");
                return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
            }

            // Matching uses local time and the base filters, and returns at most one message, or
            // null when none fits.
            Message nonDismissableMessage = ApplicationContainer.Resolve<IAppMessenger>().GetNonDismissibleMessagesByTagAndDate(DateTime.Now, GetNotificationFilters());

            if (nonDismissableMessage == null)
            {
                Logger.Information("NonDismissibleNotificationCardEvaluator : no message found, checking next evaluator");
                return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
            }

            // Wraps the original result instead of changing it, and carries the found message as a
            // one-element list.
            LoadingEvaluationResultExtended loadingEvaluationResultExtended = new LoadingEvaluationResultExtended(evaluationResult, MessageType.NonDismissibleCard, new List<Message> { nonDismissableMessage });

            Logger.Information("NonDismissibleNotificationCardEvaluator : Found message and then checking next evaluator");
            return successor.EvaluateStatus(loadingEvaluationResultExtended, isLaunchNotResume);
        }
    }
}
