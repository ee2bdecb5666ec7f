using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading;

/// <summary>
/// Service for handling loading operations within the application.
/// </summary>
public class StrategicLoadingService : ILoadingService
{
    /// <summary>
    /// Evaluates the status of the app by applying the provided loading strategy.
    /// </summary>
    /// <param name="strategy">The loading strategy to use for evaluation.</param>
    /// <param name="isLaunchNotResume">Indicates whether this evaluation is for app launch (true) or resume (false).</param>
    /// <returns>A task that represents the asynchronous operation, containing the loading evaluation result.</returns>
    public async Task<LoadingEvaluationResult> EvaluateAppStatus(ILoadingStrategy strategy, bool isLaunchNotResume)
    {
        var result = new LoadingEvaluationResult
        {
            LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFar,
            IsLaunchNotResume = isLaunchNotResume
        };
        result = await strategy.ConfigureEvaluators().EvaluateStatus(result, isLaunchNotResume);
        return await strategy.ProcessResult(result);
    }

    /// <summary>
    /// Evaluates the status of the app using an existing loading evaluation result.
    /// </summary>
    /// <param name="strategy">The loading strategy to use for evaluation.</param>
    /// <param name="existingLoadingEvaluationResult">The existing loading evaluation result to update.</param>
    /// <returns>A task that represents the asynchronous operation, containing the loading evaluation result.</returns>
    public async Task<LoadingEvaluationResult> EvaluateAppStatus(ILoadingStrategy strategy, LoadingEvaluationResult existingLoadingEvaluationResult)
    {
        var result = await strategy.ConfigureEvaluators().EvaluateStatus(existingLoadingEvaluationResult, existingLoadingEvaluationResult.IsLaunchNotResume);
        return await strategy.ProcessResult(result);
    }
}
