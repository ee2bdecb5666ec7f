/*
 * Gets a view's coordinates as a nullable Point, so callers must handle a missing result.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

public interface IViewHelper
{
    public Point? GetCoordinates(VisualElement view);
}
