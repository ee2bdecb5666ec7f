/*
 * Routes the loading flow from the user's account state: users who haven't finished onboarding go
 * to onboarding, and onboarded users go to terms of use or privacy when their agreed version
 * differs from the app version. The result then passes to the next evaluator.
 */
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
            var currentAppVersion = v_CrossPlatformService.GetAppVersionInfo();
            // Agreed versions are compared directly with the app version, so any app version
            // change forces re-acceptance; for example, agreed "2.1" with app "2.2" makes this
            // true.
            isUserUpdatedTC = v_PellaRelUser.UserAccountState.TermsOfServiceAgreedVersion!=currentAppVersion;
            isUserUpdatedPN = v_PellaRelUser.UserAccountState.PrivacyStatementAgreedVersion!=currentAppVersion;
            //if user has signed In, then check the TC and PP acceptance status
            if (v_PellaRelUser.UserAccountState.UserCompletedOnboarding)
            {
                // Terms of use win over privacy, and if both are current, NavigationAction keeps
                // its incoming value.
                if (v_PellaRelUser.UserAccountState.TermsOfServiceAgreedVersion == string.Empty || isUserUpdatedTC)
                {
                    evaluationResult.NavigationAction = NavigationAction.TermsOfUse;
                }
                else if (v_PellaRelUser.UserAccountState.PrivacyStatementAgreedVersion == string.Empty || isUserUpdatedPN)
                {
                    evaluationResult.NavigationAction = NavigationAction.Privacy;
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
