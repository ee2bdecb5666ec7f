/*
 * Copies the user's patient data unenrollment flag onto the loading result and passes the result
 * to the next evaluator, returning null when there is no successor.
 */
#region Using namespaces

using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Serilog;

#endregion

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class PdsUnenrollEvaluator : Evaluator
    {
        protected override ILogger Logger => Serilog.Log.Logger.ForContext("SourceContext", nameof(PdsUnenrollEvaluator), false);

        public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {

            Logger.Information("PDS Unenroll Evaluator - Start evaluating");

            // IsPDSUnenrolled is set only for an unenrolled user, so for an enrolled user any
            // value already on the result stays unchanged.
            if (v_PellaRelUser.UserAccountState.IsPatientDataUnenrolled)
            {
                Logger.Information("User is PDA unenrolled");
                evaluationResult.IsPDSUnenrolled = v_PellaRelUser.UserAccountState.IsPatientDataUnenrolled;
            }
            else
            {
                Logger.Information("User is PDA enrolled");
            }

            return successor?.EvaluateStatus(evaluationResult, isLaunchNotResume);
        }
    }
}
