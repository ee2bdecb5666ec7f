/*
 * Evaluates app loading status with a strategy, either fresh with a launch-or-resume flag, or
 * continuing from an existing LoadingEvaluationResult.
 */
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;

public interface ILoadingService
{
    Task<LoadingEvaluationResult> EvaluateAppStatus(ILoadingStrategy strategy, bool isLaunchNotResume);

    Task<LoadingEvaluationResult> EvaluateAppStatus(ILoadingStrategy strategy,
        LoadingEvaluationResult existingLoadingEvaluationResult);
}
