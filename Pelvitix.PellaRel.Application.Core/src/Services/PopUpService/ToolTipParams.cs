using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

/// <summary>
/// Parameters used to configure tooltip display.
/// </summary>
public class ToolTipParams
{
    /// <summary>
    /// Screen coordinates where the tooltip will be displayed.
    /// </summary>
    private readonly Point _pointF;

    /// <summary>
    /// Parameter passed to the command when tooltip action is triggered.
    /// </summary>
    private readonly object _commandParameter;

    /// <summary>
    /// Custom width for the tooltip.
    /// </summary>
    private readonly double _width;

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolTipParams"/> class.
    /// </summary>
    /// <param name="pointF">The screen coordinates for tooltip display.</param>
    /// <param name="commandParameter">The parameter to pass to the command.</param>
    /// <param name="width">Optional custom width for the tooltip.</param>
    public ToolTipParams(Point pointF, object commandParameter, double? width = null)
    {
        // Point is copied by value here, while the command parameter keeps the caller's object
        // reference, so changes made to that object later are visible through CommandParameter.
        this._pointF = pointF;
        this._commandParameter = commandParameter;
        // A missing width is stored as 0.0, so Width cannot tell "not given" apart from an
        // explicit zero; for example, both null and 0 produce a Width of 0.
        this._width = width ?? 0.0;
    }

    /// <summary>
    /// Gets the screen coordinates where the tooltip will be displayed on screen.
    /// </summary>
    public Point point => this._pointF;

    /// <summary>
    /// Gets the parameter passed to the command when tooltip action is triggered.
    /// </summary>
    public object CommandParameter => this._commandParameter;

    /// <summary>
    /// Gets the custom width for the tooltip.
    /// </summary>
    public double Width => this._width;
}
