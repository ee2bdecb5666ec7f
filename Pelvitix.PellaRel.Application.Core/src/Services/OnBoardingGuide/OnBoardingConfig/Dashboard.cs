namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide.OnBoardingConfig
{
    /// <summary>
    /// The steps of the dashboard walkthrough.
    /// </summary>
    public static class Dashboard
    {
        /// <summary>
        /// The step that shows the send-a-transmission tile.
        /// </summary>
        public class SendATransmissionConfig : OnBoardingViewConfiguration
        {
        }

        /// <summary>
        /// The step that invites the patient to explore the other tiles.
        /// </summary>
        public class ExploreTheFeaturesConfig : OnBoardingViewConfiguration
        {
        }
    }
}
