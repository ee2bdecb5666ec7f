namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PhysicalActivity
{
    /// <summary>
    /// The physical activity walkthrough's step that shows the activity is captured over the previous days (the time captured).
    /// </summary>
    public class HowYourDataIsCapturedConfig : OnBoardingViewConfiguration
    {
    }
}
