namespace Pelvitix.PellaRel.Application.Core.Effects
{
    /// <summary>
    /// Limits the length of an entry's text to <see cref="MaxLength"/> characters; the platform
    /// effect does the work.
    /// </summary>
    public class ValidateLengthEffect : RoutingEffect
    {
        public int MaxLength { get; set; }
    }
}
