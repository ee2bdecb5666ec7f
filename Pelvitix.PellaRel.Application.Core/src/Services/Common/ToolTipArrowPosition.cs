/*
 * Six tool tip arrow placements; TopCenter, value 0, is the default.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Common;

public enum ToolTipArrowPosition
{
    TopCenter,
    TopRight,
    TopLeft,
    BottomCenter,
    BottomRight,
    BottomLeft
}
