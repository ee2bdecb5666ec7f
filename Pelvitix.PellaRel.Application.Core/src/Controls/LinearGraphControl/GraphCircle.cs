namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;

/// <summary>
/// Visual represents of circle in graph display.
/// </summary>
public class GraphCircle : Frame
{
    private GraphPointInfo _graphDetails;
    private Point _position;
    private string _value;

    /// <summary>
    /// Gets or sets GraphDetails.
    /// </summary>
    public GraphPointInfo GraphDetails
    {
        get
        {
            return _graphDetails;
        }

        set
        {
            _graphDetails = value;
        }
    }

    /// <summary>
    /// Gets or sets Position.
    /// </summary>
    public Point Position
    {
        get
        {
            return _position;
        }

        set
        {
            _position = value;
        }
    }

    /// <summary>
    /// Gets or sets Value.
    /// </summary>
    public string Value
    {
        get
        {
            return _value;
        }

        set
        {
            _value = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphCircle"/> class.
    /// </summary>
    public GraphCircle()
    {
        Padding = 1;
    }
}
