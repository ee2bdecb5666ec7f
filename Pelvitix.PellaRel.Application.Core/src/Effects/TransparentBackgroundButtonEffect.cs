namespace Pelvitix.PellaRel.Application.Core.Effects
{
    /// <summary>
    /// Removes a button's platform background (and with it the default padding and pressed state);
    /// the platform effect does the work.
    /// </summary>
    public class TransparentBackgroundButtonEffect : RoutingEffect
    {
    }
}
