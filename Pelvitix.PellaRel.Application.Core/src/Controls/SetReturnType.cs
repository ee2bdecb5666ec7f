/*
 * Two values with default numbering: Next is 0 and Done is 1.
 */
namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// SetReturnType
    /// </summary>
    public enum SetReturnType
    {
        Next,
        Done
    }
}
