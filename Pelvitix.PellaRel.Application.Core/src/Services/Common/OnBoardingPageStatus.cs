/*
 * Onboarding page positions; PageClose, value 0, comes before Page1 through Page6.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Common;

public enum OnBoardingPageStatus
{
    PageClose,
    Page1,
    Page2,
    Page3,
    Page4,
    Page5,
    Page6
}
