using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

public partial class SymptomHistoryMainOnBoardingView
{
    /// <summary>
    /// The area of the recorded symptoms on the screen, which the walkthrough highlights.
    /// </summary>
    public Rect GetRectangularAreaOfSymptomHistoryContent()
    {
        var screenCoordinates = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, SymptomList);
        return new Rect(screenCoordinates.X, screenCoordinates.Y, SymptomList.Width, SymptomList.Height);
    }
}
