namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// The back arrow of a navigation bar, for the reading direction.
    /// </summary>
    public class BackButtonImageConverter : ReadingDirectionImageConverter
    {
        public BackButtonImageConverter()
            : base("backarrow.svg", "backarrow_rtl.svg")
        {
        }
    }
}
