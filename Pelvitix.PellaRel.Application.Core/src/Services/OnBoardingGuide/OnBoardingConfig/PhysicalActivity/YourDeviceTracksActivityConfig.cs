namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PhysicalActivity
{
    /// <summary>
    /// The physical activity walkthrough's step that shows the device tracks the patient's activity (the time captured).
    /// </summary>
    public class YourDeviceTracksActivityConfig : OnBoardingViewConfiguration
    {
    }
}
