namespace Pelvitix.PellaRel.Application.Core.Effects
{
    /// <summary>
    /// Removes the extra font padding around a label's text where the region needs it; the platform
    /// effect does the work.
    /// </summary>
    public class HandleLabelPaddingEffect : RoutingEffect
    {
    }
}
