/*
 * Onboarding guide contract: show a step from an OnBoardingViewConfiguration, close it with a
 * completed flag that defaults to false, and map a view to page coordinates.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels;

namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide
{
    public interface IOnBoardingGuideService
    {
        void ShowOnBoarding(OnBoardingViewConfiguration config);
        void CloseOnBoarding(bool isCompleted = false);
        Microsoft.Maui.Graphics.Point GetScreenCoordinates(Microsoft.Maui.Controls.Page page, Microsoft.Maui.Controls.VisualElement view);
    }

    public static class OnBoardingConstants
    {
        /// <summary>
        /// These are const, so their values are compiled into each assembly that uses them;
        /// changing them needs a rebuild of those assemblies.
        /// </summary>
        public const float CornerRadius = 9f;
        public const float ArrowDimension = 13f;
    }
}
