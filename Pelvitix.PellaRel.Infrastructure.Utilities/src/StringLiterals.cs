namespace Pelvitix.PellaRel.Infrastructure.Utilities
{
    /// <summary>
    /// Tooltip alignments and the tooltip polygon's name.
    /// </summary>
    public static class StringLiterals
    {
        public const string ToolTipAlignmentLeft = "Left";

        public const string ToolTipAlignmentRight = "Right";

        public const string ToolTipAlignmentMid = "Mid";

        public const string ToolTipAlignmentPoint = "Point";

        /// <summary>The x:Name of the polygon in Controls/TooltipControl.xaml.</summary>
        public const string PolygonName = "TooltipPolygon";
    }
}
