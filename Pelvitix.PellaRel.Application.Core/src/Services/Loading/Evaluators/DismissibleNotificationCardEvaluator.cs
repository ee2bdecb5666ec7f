/*
 * Attaches the patient's undismissed notification cards to the loading result so that later steps
 * can see them. Every path calls the successor without a null check, so one must be set.
 */
using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    /// <summary>
    /// Finds the dismissible notification cards the patient has not dismissed yet.
    /// </summary>
    public class DismissibleNotificationCardEvaluator : Evaluator
    {
        protected override ILogger Logger => Log.Logger.ForContext(nameof(DismissibleNotificationCardEvaluator), string.Empty, false);

        public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            // A result that is already extended is passed on as it is, so cards never replace
            // another extension; so is one the continuation check rejects.
            if (evaluationResult is LoadingEvaluationResultExtended || !ShouldNotificationCardEvaluationContinuationCheckResult(evaluationResult))
            {
                return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
            }

            // Cards are picked by the notification filters and by the current local time.
            var messages = ApplicationContainer.Resolve<IAppMessenger>().GetDismissibleMessagesByTagAndDate(DateTime.Now, GetNotificationFilters());
            if (messages.Count == 0)
            {
                return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
            }

            Logger.Information("DismissibleNotificationCardEvaluator : found {Count} cards", messages.Count);
            // The wrapper keeps the original result and adds the cards under the DismissibleCard
            // type.
            return successor.EvaluateStatus(new LoadingEvaluationResultExtended(evaluationResult, MessageType.DismissibleCard, messages), isLaunchNotResume);
        }
    }
}
