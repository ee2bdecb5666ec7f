namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig.PatientDataSharing
{
    /// <summary>
    /// The data summary walkthrough's step.
    /// </summary>
    public class DataSummaryConfig : OnBoardingViewConfiguration
    {
    }

    /// <summary>
    /// The active movement walkthrough's step (its information icon).
    /// </summary>
    public class ActiveMovementConfig : OnBoardingViewConfiguration
    {
    }

    /// <summary>
    /// The heart rate walkthrough's step (its information icon).
    /// </summary>
    public class HeartRateConfig : OnBoardingViewConfiguration
    {
    }

    /// <summary>
    /// The transmissions log walkthrough's step (its information icon).
    /// </summary>
    public class TransmissionLogConfig : OnBoardingViewConfiguration
    {
    }
}
