/*
 * Chained loading evaluator: its successor can be set and read back, and it asynchronously refines
 * a LoadingEvaluationResult.
 */
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;

public interface IStatusEvaluator
{
    void SetSuccessor(IStatusEvaluator successor);
    IStatusEvaluator GetSuccessor();
    Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume);
}
