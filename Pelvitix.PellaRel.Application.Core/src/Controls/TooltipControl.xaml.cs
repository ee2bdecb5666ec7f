using Microsoft.Maui.Controls.Shapes;
using Pelvitix.PellaRel.Infrastructure.Utilities;

namespace Pelvitix.PellaRel.Application.Core.Controls;

/// <summary>
/// Tooltip control.
/// </summary>
public partial class TooltipControl : ContentView
{
    /// <summary>
    /// Backing store for the ToolTipPoint dependency property.
    /// </summary>
    public static readonly BindableProperty ToolTipPointProperty = BindableProperty.Create(
        nameof(ToolTipPoint),
        typeof(Point),
        typeof(TooltipControl),
        default(Point));

    /// <summary>
    /// Backing store for the ToolTipIsFillType dependency property.
    /// </summary>
    public static readonly BindableProperty ToolTipIsFillTypeProperty = BindableProperty.Create(
        nameof(ToolTipIsFillType),
        typeof(bool),
        typeof(TooltipControl),
        false);

    /// <summary>
    /// Backing store for the ToolTipAlignment dependency property.
    /// </summary>
    public static readonly BindableProperty ToolTipAlignmentProperty = BindableProperty.Create(
        nameof(ToolTipAlignment),
        typeof(string),
        typeof(TooltipControl),
        StringLiterals.ToolTipAlignmentLeft);

    /// <summary>
    /// Backing store for the ToolTipColor dependency property.
    /// </summary>
    public static readonly BindableProperty ToolTipColorProperty = BindableProperty.Create(
        nameof(ToolTipColor),
        typeof(Color),
        typeof(TooltipControl),
        Colors.Orange);

    /// <summary>
    /// Backing store for the ToolTipFillColor dependency property.
    /// </summary>
    public static readonly BindableProperty ToolTipFillColorProperty = BindableProperty.Create(
        nameof(ToolTipFillColor),
        typeof(Color),
        typeof(TooltipControl),
        Colors.White);

    /// <summary>
    /// Gets or sets the point where the tool tip should point to.
    /// </summary>
    public Point ToolTipPoint
    {
        get { return (Point)GetValue(ToolTipPointProperty); }
        set { SetValue(ToolTipPointProperty, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the tooltip should fill the specified color.
    /// </summary>
    public bool ToolTipIsFillType
    {
        get { return (bool)GetValue(ToolTipIsFillTypeProperty); }
        set { SetValue(ToolTipIsFillTypeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the tooltip placing position.
    /// </summary>
    public string ToolTipAlignment
    {
        get { return (string)GetValue(ToolTipAlignmentProperty); }
        set { SetValue(ToolTipAlignmentProperty, value); }
    }

    /// <summary>
    /// Gets or sets the tooltip fill color.
    /// </summary>
    public Color ToolTipFillColor
    {
        get { return (Color)GetValue(ToolTipFillColorProperty); }
        set { SetValue(ToolTipFillColorProperty, value); }
    }

    /// <summary>
    /// Gets or sets the tooltip color.
    /// </summary>
    public Color ToolTipColor
    {
        get { return (Color)GetValue(ToolTipColorProperty); }
        set { SetValue(ToolTipColorProperty, value); }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TooltipControl"/> class.
    /// </summary>
    public TooltipControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Resize the View.
    /// </summary>
    /// <param name="sender">Object instance.</param>
    /// <param name="e">Event object.</param>
    private void OnResize(object sender, EventArgs e)
    {
        Point point = ToolTipPoint;
        var width = (Grid)sender;

        double pointFrom = 0;
        double pointToMid = 12;
        double pointTo = 0;

        var rect = new Rect(0, 0, Width - 1, width.Height - 4);

        double Y4 = Width - 4;
        double pointAlign = rect.Height - (rect.Height * 1) / 100;
        double Width2 = Width - 4;

        if (ToolTipAlignment == StringLiterals.ToolTipAlignmentLeft)
        {
            pointTo = rect.Width - ((rect.Width * 55) / 100) + 4.5;
        }
        else if (ToolTipAlignment == StringLiterals.ToolTipAlignmentRight)
        {
            pointTo = rect.Width - ((rect.Width * 80) / 100);
        }
        else if (ToolTipAlignment == StringLiterals.ToolTipAlignmentMid)
        {
            pointTo = rect.Width - ((rect.Width * 30) / 100);
        }
        else if (ToolTipAlignment == StringLiterals.ToolTipAlignmentPoint)
        {
            pointTo = (float)point.X - 10;
        }

        var points = new PointCollection();

        points.Add(new Point(pointFrom, pointToMid));
        points.Add(new Point(pointTo, pointToMid));
        points.Add(new Point(pointTo + 8, pointToMid - 7));
        points.Add(new Point(pointTo + 16, pointToMid));
        points.Add(new Point(Y4, pointToMid));
        points.Add(new Point(Width2, pointAlign));
        points.Add(new Point(pointFrom, pointAlign));

        (GetTemplateChild(StringLiterals.PolygonName) as Polygon).Points = points;
    }
}
