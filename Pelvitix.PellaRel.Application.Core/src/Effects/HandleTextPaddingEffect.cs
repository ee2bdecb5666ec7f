namespace Pelvitix.PellaRel.Application.Core.Effects
{
    /// <summary>
    /// Removes the extra font padding around an entry's text; the platform effect does the work.
    /// </summary>
    public class HandleTextPaddingEffect : RoutingEffect
    {
    }
}
