namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;

/// <summary>
/// Graph point details.
/// </summary>
public class GraphPointDetail
{
    private Point _point;
    private bool _isDataExists;
    private bool _isNextPointExist;

    /// <summary>
    /// Gets or sets data point.
    /// </summary>
    public Point Point
    {
        get
        {
            return _point;
        }

        set
        {
            _point = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether data exists in the point.
    /// </summary>
    public bool IsDataExists
    {
        get
        {
            return _isDataExists;
        }

        set
        {
            _isDataExists = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether next point exist in the set.
    /// </summary>
    public bool IsNextPointExist
    {
        get
        {
            return _isNextPointExist;
        }

        set
        {
            _isNextPointExist = value;
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphPointDetail"/> class.
    /// </summary>
    /// <param name="point">Point value.</param>
    /// <param name="isDataExists">is data exists in the point.</param>
    /// <param name="isNextPointExist">is next point exists in the set.</param>
    public GraphPointDetail(Point point, bool isDataExists, bool isNextPointExist)
    {
        Point = point;
        IsDataExists = isDataExists;
        IsNextPointExist = isNextPointExist;
    }
}
