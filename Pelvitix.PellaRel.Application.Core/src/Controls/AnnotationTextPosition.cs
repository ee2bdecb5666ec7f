namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// AnnotationTextPosition
    /// </summary>
    public enum AnnotationTextPosition
    {
        /// <summary>
        /// The notext
        /// </summary>
        NOTEXT,

        /// <summary>
        /// The left
        /// </summary>
        LEFT,

        /// <summary>
        /// The top
        /// </summary>
        TOP,
        RIGHT,
        BOTTOM,
        TOPLEFT,
        TOPRIGHT,
        BOTTOMLEFT,
        BOTTOMRIGHT
    }
}
