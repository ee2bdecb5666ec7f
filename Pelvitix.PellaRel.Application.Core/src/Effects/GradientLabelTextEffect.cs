namespace Pelvitix.PellaRel.Application.Core.Effects
{
    /// <summary>
    /// Paints a label's text with a top-to-bottom gradient from <see cref="StartColor"/> to
    /// <see cref="StopColor"/>; the platform effect reads the colours and does the work.
    /// </summary>
    public class GradientLabelTextEffect : RoutingEffect
    {
        public Color StartColor { get; set; }

        public Color StopColor { get; set; }
    }
}
