namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration
{
    /// <summary>
    /// Only the default interval is held here. Whether it is applied as a fixed period is decided
    /// outside this class.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Feature configuration update interval is 24 hours by default.
        /// </summary>
        public const int FeatureConfigIntervalHours = 24;
    }
}
