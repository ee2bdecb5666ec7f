#region Namespaces

using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Serilog;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;

#endregion

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class OnBoardingEvaluator : Evaluator
    {
        protected override ILogger Logger => Serilog.Log.Logger.ForContext("SourceContext", nameof(OnBoardingEvaluator), false);
        public override Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            bool isUserUpdatedTC = false;
            bool isUserUpdatedPN = false;
            var currentAppVersion = _crossPlatformService.GetAppVersionInfo();
            isUserUpdatedTC = _pellaRelUser.UserAccountState.TermsOfServiceAgreedVersion!=currentAppVersion;
            isUserUpdatedPN = _pellaRelUser.UserAccountState.PrivacyStatementAgreedVersion!=currentAppVersion;
            //if user has signed In, then check the TC and PP acceptance status
            if (_pellaRelUser.UserAccountState.UserCompletedOnboarding)
            {
                if (_pellaRelUser.UserAccountState.TermsOfServiceAgreedVersion == string.Empty || isUserUpdatedTC)
                {
                    evaluationResult.NavigationAction = NavigationAction.TOSProvision;
                }
                else if (_pellaRelUser.UserAccountState.PrivacyStatementAgreedVersion == string.Empty || isUserUpdatedPN)
                {
                    evaluationResult.NavigationAction = NavigationAction.PrivacyProvision;
                }
            }
            else
            {
                evaluationResult.NavigationAction = NavigationAction.Onboarding;
            }
            return successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
        }
    }
}
