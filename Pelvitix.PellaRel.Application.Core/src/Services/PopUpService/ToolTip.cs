using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

/// <summary>
/// Represents a tooltip with position, message, and identifier information.
/// </summary>
public class ToolTip
{
    /// <summary>
    /// The position of the tooltip.
    /// </summary>
    private readonly Point _pointF;

    /// <summary>
    /// The message content of the tooltip.
    /// </summary>
    private readonly string _message;

    /// <summary>
    /// The unique identifier (X:Name) of the element.
    /// </summary>
    private readonly string _uniqueId;

    /// <summary>
    /// The toolTips container view reference.
    /// </summary>
    private readonly string _toolTipContainerClassId;

    /// <summary>
    /// The AutomationId of the element.
    /// </summary>
    private readonly string _automationId;

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolTip"/> class.
    /// </summary>
    /// <param name="toolTipContainerClassId">The container class identifier for the tooltip.</param>
    /// <param name="point">The point where the tooltip should be displayed.</param>
    /// <param name="message">The message content of the tooltip.</param>
    /// <param name="uniqueId">The unique identifier for the tooltip.</param>
    /// <param name="automationId">The automation identifier for testing purposes.</param>
    public ToolTip(string toolTipContainerClassId, Point point, string message, string uniqueId, string automationId)
    {
        // Every value is stored exactly as passed, with no null or empty check, so a null message,
        // identifier or container id reaches the getters unchanged. The fields are readonly, so a
        // tooltip never changes after construction; to move it or change its text, build a new
        // instance.
        this._toolTipContainerClassId = toolTipContainerClassId;
        // Point is a struct, so the stored position is a copy, and later changes to the caller's
        // variable do not move this tooltip.
        this._pointF = point;
        this._message = message;
        // UniqueId holds the element's name and AutomationId holds the test identifier, so
        // swapping these two arguments would still compile but would attach the bubble to the
        // wrong values.
        this._uniqueId = uniqueId;
        this._automationId = automationId;
    }

    /// <summary>
    /// Gets the point where the tooltip is positioned.
    /// </summary>
    public Point Point => this._pointF;

    /// <summary>
    /// Gets the message content of the tooltip.
    /// </summary>
    public string Message => this._message;

    /// <summary>
    /// Gets the unique identifier of the tooltip.
    /// </summary>
    public string UniqueId => this._uniqueId;

    /// <summary>
    /// Gets the container class identifier of the tooltip.
    /// </summary>
    public string ToolTipContainerClassId => this._toolTipContainerClassId;

    /// <summary>
    /// Gets the automation identifier of the tooltip.
    /// </summary>
    public string AutomationId => this._automationId;
}
