using Pelvitix.PellaRel.Application.Core.Services.Loading.BackgroundEvaluators;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.Model;


namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;

/// <summary>
/// Represents a full loading strategy for handling loading and evaluation of the application's status.
/// </summary>
public class FullLoadingStrategy : ILoadingStrategy
{
    private IStatusEvaluator notificationEvaluator;

    /// <summary>
    /// Configures the evaluators used in the loading strategy.
    /// </summary>
    /// <returns>The configured status evaluator.</returns>
    public IStatusEvaluator ConfigureEvaluators()
    {
        // Create evaluators
        var firstEvaluator = new AppUpdateDatabaseMigrationEvaluator();
        var commandSerialNumberEvaluator = new CommandSerialNumberEvaluator();
        var versionEvaluator = new VersionEvaluator();
        var communicationStatusEvaluator = new CommunicationStatusEvaluator();
        var symptomMarkingEvaluator = new SymptomMarkingEvaluator();
        var nonDismissibleNotificationCardEvaluator = new NonDismissibleNotificationCardEvaluator();
        var dismissibleNotificationCardEvaluator = new DismissibleNotificationCardEvaluator();
        notificationEvaluator = new NotificationEvaluator();
        var commStateEvaluator = new CommStateEvaluator();
        var resetPlatformStatusEvaluator = new ResetPlatformStatusEvaluator();
        var pdsUnenrollEvaluator = new PdsUnenrollEvaluator();
        var hasUserLoggedInEvaluator = new HasUserLoggedInEvaluator();
        var onBoardingEvaluator = new OnBoardingEvaluator();

        // Set up evaluators and connect them in the chain of responsibility
        firstEvaluator.SetSuccessor(nonDismissibleNotificationCardEvaluator);
        nonDismissibleNotificationCardEvaluator.SetSuccessor(commandSerialNumberEvaluator);
        commandSerialNumberEvaluator.SetSuccessor(versionEvaluator);
        versionEvaluator.SetSuccessor(communicationStatusEvaluator);
        communicationStatusEvaluator.SetSuccessor(dismissibleNotificationCardEvaluator);
        dismissibleNotificationCardEvaluator.SetSuccessor(symptomMarkingEvaluator);
        symptomMarkingEvaluator.SetSuccessor(resetPlatformStatusEvaluator);
        resetPlatformStatusEvaluator.SetSuccessor(hasUserLoggedInEvaluator);
        hasUserLoggedInEvaluator.SetSuccessor(onBoardingEvaluator);
        onBoardingEvaluator.SetSuccessor(notificationEvaluator);
        notificationEvaluator.SetSuccessor(pdsUnenrollEvaluator);
        pdsUnenrollEvaluator.SetSuccessor(commStateEvaluator);
        commStateEvaluator.SetSuccessor(null);

        return firstEvaluator;
    }

    /// <summary>
    /// Processes the result of the loading evaluation and performs necessary post-processing actions.
    /// </summary>
    /// <param name="result">The loading evaluation result to process.</param>
    /// <returns>A task containing the processed loading evaluation result.</returns>
    public async Task<LoadingEvaluationResult> ProcessResult(LoadingEvaluationResult result)
    {
        result.LoadingStrategyType = LoadingStrategyType.Full;
        if (result.CareLinkCartridge == null)
        {
            return result;
        }

        if (result.ApiCallResult != null && result.ApiCallResult.LogoutOccured)
        {
            UpdateLoadingEvaluationResultWhenLogoutOccurred(result);
        }
        else if (result.LoadingEvaluationStatus == LoadingEvaluationStatus.PassedSoFarWithError)
        {
            await HandleErrorResponseFromNotificationApi(result);
        }

        return result;
    }

    private void UpdateLoadingEvaluationResultWhenLogoutOccurred(LoadingEvaluationResult result)
    {
        result.AppNotification = null;
        result.NavigationAction = NavigationAction.Unknown;
    }

    private async Task HandleErrorResponseFromNotificationApi(LoadingEvaluationResult result)
    {
        result = await notificationEvaluator.EvaluateStatus(result, result.IsLaunchNotResume);

        // Refresh nav action if the user was not fully logged in at the time of
        // initial Evaluation but now does
        if (result.IsLaunchNotResume && result.NavigationAction == NavigationAction.Unknown)
        {
            var userObj = ViewModelLocator.Resolve<IPellaRelUser>();
            var navAction = userObj.DetermineNavigationAction(userObj.UserAccountState, result.IsLaunchNotResume);
            if (navAction != NavigationAction.Unknown)
            {
                result.NavigationAction = navAction;
            }
        }
    }
}
