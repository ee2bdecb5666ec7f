using Microsoft.Maui.Controls;
using System.Drawing;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    /// <summary>
    /// Position of an element relative to a parent element; set inPixels to get pixels instead of
    /// default units.
    /// </summary>
    public interface IViewLocationFetcher
    {
        /// <summary>
        /// Gets coordinate of the View
        /// </summary>
        RectangleF GetCoordinates(VisualElement element, VisualElement parentElement, bool inPixels = false);
    }
}
