namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// ArrowPosition
    /// </summary>
    public enum ArrowPosition
    {
        /// <summary>
        /// The none
        /// </summary>
        NONE,

        /// <summary>
        /// The top
        /// </summary>
        TOP,

        /// <summary>
        /// The bottom
        /// </summary>
        BOTTOM
    }
}
