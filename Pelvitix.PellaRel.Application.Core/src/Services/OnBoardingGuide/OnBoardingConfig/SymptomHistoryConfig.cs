namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig
{
    /// <summary>
    /// The step of the symptom history walkthrough that shows the recorded symptoms.
    /// </summary>
    public class SymptomHistoryConfig : OnBoardingViewConfiguration
    {
    }
}
