using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Shapes;


namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide
{
    /// <summary>
    /// One step of an onboarding tour: the area of the screen it highlights.
    /// </summary>
    public class OnBoardingViewConfiguration
    {
        public Rect HighlightedViewBound { get; set; }
    }
}
