/*
 * Onboarding display state; NotStarted, value 0, is the default.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Common;

public enum OnBoardingDisplayStatus
{
    NotStarted,
    InProgress
}
