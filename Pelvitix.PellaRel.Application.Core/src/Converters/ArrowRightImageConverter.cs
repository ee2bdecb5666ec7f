namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// The forward arrow of a list item, for the reading direction.
    /// </summary>
    public class ArrowRightImageConverter : ReadingDirectionImageConverter
    {
        public ArrowRightImageConverter()
            : base("arrow_right.png", "arrow_right_rtl.png")
        {
        }
    }
}
