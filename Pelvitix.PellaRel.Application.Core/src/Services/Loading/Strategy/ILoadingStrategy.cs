/*
 * A loading strategy builds its evaluator chain, handed back as one IStatusEvaluator, and
 * asynchronously post-processes the result.
 */
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;

public interface ILoadingStrategy
{
    IStatusEvaluator ConfigureEvaluators();
    Task<LoadingEvaluationResult> ProcessResult(LoadingEvaluationResult result);
}
