namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// The forward arrow of a home-screen banner, for the reading direction.
    /// </summary>
    public class ArrowBannerRightImageConverter : ReadingDirectionImageConverter
    {
        public ArrowBannerRightImageConverter()
            : base("arrow_banner_right.png", "arrow_banner_right_rtl.png")
        {
        }
    }
}
