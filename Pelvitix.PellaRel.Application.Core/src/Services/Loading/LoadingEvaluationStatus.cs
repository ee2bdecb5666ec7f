/*
 * Loading evaluation outcomes; NotDecided, value 0, is the default before any evaluator runs.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Loading;

public enum LoadingEvaluationStatus
{
    NotDecided,
    PassedSoFar,
    PassedSoFarWithError,
    AllowedlistCheckFailed,
    AllowedlistUndetermined,
    PlatformOSVersionTooHigh,
    AppVersionTooLow,
    CompletedAndPassed
}
