/*
 * Renders a line chart on a MAUI canvas from a LinearGraphData: a grid with one horizontal line
 * per Y-axis label and one vertical line per X-axis label, text labels, a unit caption, and up to
 * two point series drawn as circles and optionally joined by segments. Draw adjusts the dirty
 * rectangle once and passes that same rectangle to every helper, so the grid, the labels and
 * CalculateGraphPoint share one coordinate mapping. While each series is plotted, a hit rectangle
 * per point is appended to the public bounds list. That list is cleared at the start of each draw
 * and handed to OnGraphDrawCompleted after both series. On platforms other than Android, every
 * helper shifts the top and left edges by an extra DEFAULTPADDING.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Font = Microsoft.Maui.Graphics.Font;

namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl
{
    public class LineGraphDrawable : GraphicsView, IDrawable
    {
        /// <summary>
        /// Chart model; while it is null, Draw paints nothing and raises no event. No
        /// property-changed callback is registered for it here.
        /// </summary>
        public LinearGraphData GraphData
        {
            get => (LinearGraphData)GetValue(GraphDataProperty);
            set => SetValue(GraphDataProperty, value);
        }

        /// <summary>
        /// Receives the shared bounds list: each tuple is a point's hit rectangle paired with the
        /// GraphPointInfo it came from, first series before second.
        /// </summary>
        public delegate void DrawStatusHandler(object sender, List<Tuple<RectF, GraphPointInfo>> e);
        /// <summary>
        /// Pixel inset added to the left edge in Draw, and added again to top and left by the
        /// helpers on non-Android platforms.
        /// </summary>
        private const int DEFAULTPADDING = 4;
        public event DrawStatusHandler OnGraphDrawCompleted;
        public static readonly BindableProperty GraphDataProperty = BindableProperty.Create(nameof(GraphData), typeof(LinearGraphData), typeof(LineGraphDrawable), null, propertyChanged: null);
        /// <summary>
        /// Both series colours default to red, so the two series look alike unless at least one
        /// colour is set.
        /// </summary>
        public static readonly BindableProperty FirstGraphColorProperty = BindableProperty.Create(nameof(FirstGraphColor), typeof(Color), typeof(LineGraphDrawable), Colors.Red);
        public static readonly BindableProperty SecondGraphColorProperty = BindableProperty.Create(nameof(SecondGraphColor), typeof(Color), typeof(LineGraphDrawable), Colors.Red);
        /// <summary>
        /// Stroke colour for circles of points without data and for segments that touch such a
        /// point.
        /// </summary>
        public static readonly BindableProperty MissingValueColorProperty = BindableProperty.Create(nameof(MissingValueColor), typeof(Color), typeof(LineGraphDrawable), Colors.White);
        public static readonly BindableProperty LineColorProperty = BindableProperty.Create(nameof(LineColor), typeof(Color), typeof(LineGraphDrawable), Colors.White);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(LineGraphDrawable), Colors.White);
        /// <summary>
        /// In the code shown, this only decides, together with IsDummyScreen and
        /// DisplayLineBetweenPoints, whether connecting segments are drawn.
        /// </summary>
        public static readonly BindableProperty IsToolTipOnBarAvailableProperty = BindableProperty.Create(nameof(IsToolTipOnBarAvailable), typeof(bool), typeof(LineGraphDrawable), false);
        /// <summary>
        /// Besides enabling segments, this shortens the vertical grid lines by 20 pixels and draws
        /// the X-axis header text under the grid.
        /// </summary>
        public static readonly BindableProperty IsDummyScreenProperty = BindableProperty.Create(nameof(IsDummyScreen), typeof(bool), typeof(LineGraphDrawable), false);
        public static readonly BindableProperty DisplayLineBetweenPointsProperty = BindableProperty.Create(nameof(DisplayLineBetweenPoints), typeof(bool), typeof(LineGraphDrawable), true);

        public LineGraphDrawable()
        {
            bounds = new List<Tuple<RectF, GraphPointInfo>>();
        }

        public Color FirstGraphColor
        {
            get => (Color)GetValue(FirstGraphColorProperty);
            set => SetValue(FirstGraphColorProperty, value);
        }

        public Color SecondGraphColor
        {
            get => (Color)GetValue(SecondGraphColorProperty);
            set => SetValue(SecondGraphColorProperty, value);
        }

        public Color MissingValueColor
        {
            get => (Color)GetValue(MissingValueColorProperty);
            set => SetValue(MissingValueColorProperty, value);
        }

        public Color LineColor
        {
            get => (Color)GetValue(LineColorProperty);
            set => SetValue(LineColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public bool IsToolTipOnBarAvailable
        {
            get => (bool)GetValue(IsToolTipOnBarAvailableProperty);
            set => SetValue(IsToolTipOnBarAvailableProperty, value);
        }

        public bool IsDummyScreen
        {
            get => (bool)GetValue(IsDummyScreenProperty);
            set => SetValue(IsDummyScreenProperty, value);
        }

        /// <summary>
        /// Whether the points are joined by lines (where the tooltip or dummy screen draws them);
        /// false leaves only the points.
        /// </summary>
        public bool DisplayLineBetweenPoints
        {
            get => (bool)GetValue(DisplayLineBetweenPointsProperty);
            set => SetValue(DisplayLineBetweenPointsProperty, value);
        }

        /// <summary>
        /// The same list instance is reused across draws, so a subscriber keeping the reference
        /// sees it emptied and refilled on the next Draw.
        /// </summary>
        public List<Tuple<RectF, GraphPointInfo>> bounds;

        /// <summary>
        /// The order matters: grid and labels first, then the points of both series on top, and
        /// only then the event, once bounds holds every point.
        /// </summary>
        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            if (GraphData != null)
            {
                bounds.Clear();
                // Leaves 40 pixels on the right for the Y-axis labels and unit caption placed just
                // past Width.
                dirtyRect.Width -= 40;
                // The extra height makes room for the row below the last grid line, where the X
                // labels sit; plots end at Height minus one row.
                dirtyRect.Height += 50;
                dirtyRect.Left += DEFAULTPADDING;
                DrawGraphBorders(GraphData, canvas, dirtyRect);
                DrawSegments(GraphData, canvas, dirtyRect);
                DrawData(GraphData, GraphData.FirstLinearGraphData, canvas, dirtyRect, FirstGraphColor);
                DrawData(GraphData, GraphData.SecondLinearGraphData, canvas, dirtyRect, SecondGraphColor);
                OnGraphDrawCompleted?.Invoke(this, bounds);
            }
        }

        /// <summary>
        /// Draws one horizontal line per Y-axis entry, spaced Height / count apart, with non-empty
        /// entries labelled to the right of the grid.
        /// </summary>
        private void DrawGraphBorders(LinearGraphData graphData, ICanvas canvas, RectF drawableArea)
        {
            canvas.StrokeColor = LineColor;
            canvas.StrokeSize = 1;

            var eachGraphSpace = graphData.YAxisTexts.Count;
            var xAxisCount = graphData.XAxisTexts.Count;
            // Despite its name this is a y coordinate, advanced by one row each pass.
            float horizontalPreviousX = drawableArea.Top;
            if (DeviceInfo.Platform != DevicePlatform.Android)
            {
                horizontalPreviousX = drawableArea.Top + DEFAULTPADDING;
            }

            var padding = DeviceInfo.Platform == DevicePlatform.Android ? drawableArea.Left : drawableArea.Left + DEFAULTPADDING;
            for (int currentPos = 0; currentPos < eachGraphSpace; currentPos++)
            {
                // xAxisCount * (Width / xAxisCount) equals Width, so each line spans exactly the
                // columns drawn by DrawSegments.
                canvas.DrawLine(padding, horizontalPreviousX, (xAxisCount * (drawableArea.Width / xAxisCount)) + padding, horizontalPreviousX);

                if (!string.IsNullOrEmpty(graphData.YAxisTexts[currentPos]))
                {
                    // The top label is nudged down 4 pixels so it is not clipped at the canvas
                    // edge.
                    var updatePosition = currentPos == 0 ? horizontalPreviousX + DEFAULTPADDING : horizontalPreviousX;
                    DrawYAxisLineAndText(updatePosition, graphData.YAxisTexts[currentPos], xAxisCount, canvas, drawableArea);
                }

                // Example: Height 300 and 6 Y entries give lines at Top + 0, 50, …, 250, where 250
                // is also the y value that CalculateGraphPoint maps YAxisMinValue to.
                horizontalPreviousX += (drawableArea.Height / eachGraphSpace);
            }

            DrawAtGraphBottom(graphData, canvas, drawableArea);

            if (IsDummyScreen)
            {
                // Header text is centred under the last grid row, 10 pixels below it, in a
                // 40-pixel band.
                canvas.DrawString(graphData.XAxisHeaderText, padding, drawableArea.Height - (drawableArea.Height / eachGraphSpace) + 10, drawableArea.Width, 40, HorizontalAlignment.Center, VerticalAlignment.Top, TextFlow.ClipBounds, 0);
            }
        }

        /// <summary>
        /// Draws one vertical line per X-axis entry, spaced Width / count apart, then a closing
        /// line at the right edge, labelling each non-empty entry.
        /// </summary>
        private void DrawSegments(LinearGraphData data, ICanvas canvas, RectF drawableArea)
        {
            canvas.StrokeColor = LineColor;
            canvas.StrokeSize = 1;
            int xAxisCount = data.XAxisTexts.Count;
            int eachGraphSpace = data.YAxisTexts.Count;
            float verticalTop = DeviceInfo.Platform == DevicePlatform.Android ? drawableArea.Top : drawableArea.Top + DEFAULTPADDING;
            // Despite its name this is an x coordinate, advanced by one column each pass.
            float verticalPreviousY = DeviceInfo.Platform == DevicePlatform.Android ? drawableArea.Left : drawableArea.Left + DEFAULTPADDING;
            for (int currentPos = 0; currentPos < xAxisCount; currentPos++)
            {
                // The line runs down to the last horizontal grid line, and on normal screens 20
                // pixels past it, alongside the X label.
                canvas.DrawLine(verticalPreviousY, verticalTop, verticalPreviousY, drawableArea.Height - (drawableArea.Height / eachGraphSpace) + (IsDummyScreen ? 0 : 20));
                if (!string.IsNullOrEmpty(data.XAxisTexts[currentPos]))
                {
                    AddXAxisLineAndText(verticalPreviousY, data.XAxisTexts[currentPos], eachGraphSpace, canvas, drawableArea);
                }

                verticalPreviousY += (drawableArea.Width / xAxisCount);
            }

            // After the loop, verticalPreviousY sits at Left + Width, so this closes the grid on
            // the right; unlike the lines inside the loop, its end adds Top and never extends by
            // 20.
            canvas.DrawLine(verticalPreviousY, verticalTop, verticalPreviousY, drawableArea.Height - (drawableArea.Height / eachGraphSpace) + drawableArea.Top);
        }

        private void AddXAxisLineAndText(float xPos, string text, int count, ICanvas canvas, RectF drawableArea)
        {
            canvas.FontColor = TextColor;
            canvas.FontSize = 10;
            canvas.Font = Font.Default;
            // The label starts 5 pixels right of its grid line, in a 35x25 box centred vertically
            // on the last horizontal grid line.
            canvas.DrawString(text, xPos + 5, drawableArea.Height - (drawableArea.Height / count), 35, 25, HorizontalAlignment.Left, VerticalAlignment.Center, TextFlow.ClipBounds, 0);
        }

        /// <summary>
        /// graphPosition receives the X-axis count, so the computed x is Width + 9, just right of
        /// the grid.
        /// </summary>
        private void DrawYAxisLineAndText(float yPos, string text, float graphPosition, ICanvas canvas, RectF drawableArea)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            canvas.FontColor = TextColor;
            canvas.FontSize = 10;
            canvas.Font = Font.Default;
            // The label is raised 5 pixels so its top roughly aligns with its grid line.
            canvas.DrawString(text, (graphPosition * (drawableArea.Width / graphPosition)) + 9, yPos - 5, 35, 35, HorizontalAlignment.Left, VerticalAlignment.Top, TextFlow.ClipBounds, 0);
        }

        private void DrawAtGraphBottom(LinearGraphData graphData, ICanvas canvas, RectF dirtyRect)
        {
            canvas.FontColor = TextColor;
            canvas.FontSize = 12;
            canvas.Font = Font.DefaultBold;
            // The unit caption sits 14 pixels right of the grid, vertically halfway down the
            // plotted height, raised 5 pixels.
            canvas.DrawString(graphData.YAxisUnit, (graphData.XAxisTexts.Count * (dirtyRect.Width / graphData.XAxisTexts.Count)) + 14, ((dirtyRect.Height - (dirtyRect.Height / graphData.YAxisTexts.Count)) / 2) - 5, 85, 35, HorizontalAlignment.Left, VerticalAlignment.Top, TextFlow.ClipBounds, 0);
        }

        /// <summary>
        /// Maps every point to canvas coordinates and records its hit area, then draws optional
        /// segments under the circles so the circles stay visible.
        /// </summary>
        private void DrawData(LinearGraphData data, List<GraphPointInfo> graphPoints, ICanvas canvas, RectF dirtyRect, Color pathColor)
        {
            if (graphPoints == null || !graphPoints.Any())
            {
                return;
            }

            var pointDetails = new List<GraphPointDetail>();

            // Create point details and their touch bounds.
            for (var index = 0; index < graphPoints.Count; index++)
            {
                GraphPointInfo graphPoint = graphPoints[index];
                Point point = CalculateGraphPoint(data, graphPoint, dirtyRect);
                bool isNextPointExist = true;

                // A point marks its outgoing segment as missing when it lacks data or the next
                // point does; the last point keeps true if it has data.
                if (!graphPoint.IsDataExists || (index + 1 < graphPoints.Count && !graphPoints[index + 1].IsDataExists))
                {
                    isNextPointExist = false;
                }

                pointDetails.Add(new GraphPointDetail(point, graphPoint.IsDataExists, isNextPointExist));
                // Hit area is 10x10, starting 4 pixels left and 2 pixels above the point, so it is
                // not centred on the circle.
                bounds.Add(new Tuple<RectF, GraphPointInfo>(new RectF((float)point.X - 4, (float)point.Y - 2, 10, 10), graphPoint));
            }

            // Without a tooltip or dummy screen, or when DisplayLineBetweenPoints is false, only
            // the circles are drawn.
            if ((IsToolTipOnBarAvailable || IsDummyScreen) && DisplayLineBetweenPoints)
            {
                DrawPath(pointDetails, canvas, pathColor);
            }
            DrawCircles(pointDetails, canvas, pathColor);
        }

        /// <summary>
        /// Each segment is drawn as its own path so that each segment can have its own colour.
        /// </summary>
        private void DrawPath(List<GraphPointDetail> graphPointDetails, ICanvas canvas, Color pathColor)
        {
            canvas.StrokeSize = 3;
            if (graphPointDetails == null || !graphPointDetails.Any())
            {
                return;
            }

            var graphPoint = graphPointDetails.First();
            foreach (GraphPointDetail currentPoint in graphPointDetails.Skip(1))
            {
                // A segment gets the series colour only when both of its end points have data;
                // otherwise it uses MissingValueColor.
                canvas.StrokeColor = graphPoint.IsNextPointExist && currentPoint.IsDataExists ? pathColor : MissingValueColor;
                var myPath = new PathF();
                myPath.MoveTo((float)graphPoint.Point.X, (float)graphPoint.Point.Y);
                myPath.LineTo((float)currentPoint.Point.X, (float)currentPoint.Point.Y);
                canvas.DrawPath(myPath);
                // The current point becomes the start of the next segment, so n points give n − 1
                // segments.
                graphPoint = currentPoint;
            }
        }

        /// <summary>
        /// Each point is a circle of radius 3, filled white and then outlined, so the coloured
        /// stroke stays on top of the fill.
        /// </summary>
        private void DrawCircles(List<GraphPointDetail> graphPoints, ICanvas canvas, Color pointColor)
        {
            foreach (GraphPointDetail point in graphPoints)
            {
                canvas.StrokeSize = 3;
                var pathF = new PathF();
                pathF.AppendCircle((float)point.Point.X, (float)point.Point.Y, 3);
                canvas.StrokeColor = point.IsDataExists ? pointColor : MissingValueColor;
                canvas.FillColor = Colors.White;
                canvas.FillPath(pathF);
                canvas.DrawPath(pathF);
            }
        }

        /// <summary>
        /// Converts a data point to canvas coordinates with linear scales whose ranges match the
        /// grid drawn by DrawGraphBorders and DrawSegments.
        /// </summary>
        private static Point CalculateGraphPoint(LinearGraphData graphData, GraphPointInfo activityPoints, RectF dirtyRect)
        {
            // Pixels per X unit: Width divided by the X value range. Position is multiplied by
            // this step without subtracting XAxisMinValue.
            double stepX = (graphData.XAxisTexts.Count * (dirtyRect.Width / graphData.XAxisTexts.Count)) / (graphData.XAxisMaxValue - graphData.XAxisMinValue);
            double stepY = (dirtyRect.Height - (dirtyRect.Height / graphData.YAxisTexts.Count)) / (graphData.YAxisMaxValue - graphData.YAxisMinValue);

            // X and Y axis have margins, so need to handle how much remaining
            var leftOffset = DeviceInfo.Platform == DevicePlatform.Android ? dirtyRect.Left : dirtyRect.Left + DEFAULTPADDING;
            var topOffset = DeviceInfo.Platform == DevicePlatform.Android ? dirtyRect.Top : dirtyRect.Top + DEFAULTPADDING;

            var x = leftOffset + (stepX * (activityPoints.Position));
            // YAxisMaxValue maps to the top grid line. Example: Height 300, 6 Y entries, Y range
            // 0–100 gives stepY 2.5, so value 40 lands at topOffset + 150.
            var y = topOffset + (stepY * (graphData.YAxisMaxValue - activityPoints.ActivityData));
            return new Point(x, y);
        }
    }
}
