using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Loading.BackgroundEvaluators;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.UserManagement;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;

/// <summary>
/// Represents a loading strategy for handling background tasks and loading operations.
/// </summary>
public class BackgroundLoadingStrategy : ILoadingStrategy
{
    private static ILogger Logger => Log.Logger.ForContext<BackgroundLoadingStrategy>();

    /// <summary>
    /// Configures and returns the evaluators used in the background loading strategy.
    /// </summary>
    /// <returns>An instance of <see cref="IStatusEvaluator"/> representing the configured evaluators.</returns>
    public IStatusEvaluator ConfigureEvaluators()
    {
        var firstEvaluator = new AppUpdateDatabaseMigrationEvaluator();
        var commandSerialNumberEvaluator = new CommandSerialNumberEvaluator();
        var hasUserLoggedInEvaluator = new HasUserLoggedInEvaluator();
        var commStateEvaluator = new CommStateEvaluator();

        firstEvaluator.SetSuccessor(hasUserLoggedInEvaluator);
        hasUserLoggedInEvaluator.SetSuccessor(commandSerialNumberEvaluator);
        commandSerialNumberEvaluator.SetSuccessor(commStateEvaluator);
        commStateEvaluator.SetSuccessor(null);

        return firstEvaluator;
    }

    // Process the final result after all evaluators have run
    /// <summary>
    /// Processes the final result of the loading evaluation.
    /// </summary>
    /// <param name="result">The loading evaluation result to process.</param>
    /// <returns>A task containing the processed loading evaluation result.</returns>
    public Task<LoadingEvaluationResult> ProcessResult(LoadingEvaluationResult result)
    {
        result.LoadingStrategyType = LoadingStrategyType.Background;
        if (result.CareLinkCartridge == null || result.LoadingEvaluationStatus != LoadingEvaluationStatus.CompletedAndPassed)
        {
            return Task.FromResult(result);
        }

        var pellaRel = ViewModelLocator.Resolve<IPellaRelUser>();
        result.NavigationAction = pellaRel.DetermineNavigationAction(pellaRel.UserAccountState, result.IsLaunchNotResume);

        var applicationService = ViewModelLocator.Resolve<IApplicationService>();
        Logger.Information("Starting Device Monitoring");
        applicationService.StartDeviceMonitor(result);

        return Task.FromResult(result);
    }
}
