namespace Pelvitix.PellaRel.Infrastructure.Utilities.Constants
{
    /// <summary>
    /// Colour resource keys of the graphs; each value is the member's name.
    /// </summary>
    public static class ColorConstants
    {
        public const string GraphLineSecondary = "GraphLineSecondary";

        public const string GraphTextColor = "GraphTextColor";

        public const string HeartRatePdsMaxColor = "HeartRatePdsMaxColor";

        public const string HeartRatePdsMinColor = "HeartRatePdsMinColor";
    }
}
