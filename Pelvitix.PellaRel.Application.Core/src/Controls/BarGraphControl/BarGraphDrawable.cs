/*
 * Draws a bar chart onto a MAUI canvas from a bindable BarGraphData: horizontal grid lines with Y
 * labels on the right, vertical grid lines with X labels underneath, then one filled bar per data
 * entry. Draw shrinks the incoming rectangle once, and every helper derives its positions from
 * that adjusted rectangle. Each bar's rectangle is collected in a shared list together with its
 * data, and that list is raised through OnGraphDrawCompleted, so listeners can hit-test bars.
 * Colours, tooltip sizing and the dummy-screen layout come from the bindable properties.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl
{
    public class BarGraphDrawable : GraphicsView, IDrawable
    {
        /// <summary>
        /// Pairs each drawn bar's hit rectangle with its data. It is cleared and refilled on every
        /// Draw, and the same instance is handed to OnGraphDrawCompleted, so a handler that keeps
        /// the reference will see it emptied on the next draw.
        /// </summary>
        public List<Tuple<RectF, BarData>> bounds;

        public static readonly BindableProperty GraphDataProperty = BindableProperty.Create(nameof(GraphData), typeof(BarGraphData), typeof(BarGraphDrawable));

        public static readonly BindableProperty IsToolTipOnBarAvailableProperty = BindableProperty.Create(nameof(IsToolTipOnBarAvailable), typeof(bool), typeof(BarGraphDrawable), false);

        public static readonly BindableProperty LineColorProperty = BindableProperty.Create(nameof(LineColor), typeof(Color), typeof(BarGraphDrawable), Colors.Black);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(BarGraphDrawable), Colors.Black);

        public static readonly BindableProperty BarColorProperty = BindableProperty.Create(nameof(BarColor), typeof(Color), typeof(BarGraphDrawable), Colors.Red);

        public static readonly BindableProperty MissingValueColorProperty = BindableProperty.Create(nameof(MissingValueColor), typeof(Color), typeof(BarGraphDrawable), Colors.Black);

        /// <summary>
        /// When true, the X-axis unit is drawn under the graph and the vertical grid lines stop at
        /// the lowest grid line instead of running 20 units below it.
        /// </summary>
        public static readonly BindableProperty IsDummyScreenProperty = BindableProperty.Create(nameof(IsDummyScreen), typeof(bool), typeof(BarGraphDrawable), false);

        public BarGraphData GraphData
        {
            get => (BarGraphData)GetValue(GraphDataProperty);
            set => SetValue(GraphDataProperty, value);
        }

        public bool IsToolTipOnBarAvailable
        {
            get => (bool)GetValue(IsToolTipOnBarAvailableProperty);
            set => SetValue(IsToolTipOnBarAvailableProperty, value);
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

        public Color BarColor
        {
            get => (Color)GetValue(BarColorProperty);
            set => SetValue(BarColorProperty, value);
        }

        public Color MissingValueColor
        {
            get => (Color)GetValue(MissingValueColorProperty);
            set => SetValue(MissingValueColorProperty, value);
        }

        public bool IsDummyScreen
        {
            get => (bool)GetValue(IsDummyScreenProperty);
            set => SetValue(IsDummyScreenProperty, value);
        }

        public delegate void DrawStatusHandler(object sender, List<Tuple<RectF, BarData>> e);

        public event DrawStatusHandler OnGraphDrawCompleted;

        public BarGraphDrawable()
        {
            bounds = new List<Tuple<RectF, BarData>>();
        }

        /// <summary>
        /// Nothing is drawn while GraphData is null. The order matters: grid and labels go first so
        /// the bars are painted on top of them.
        /// </summary>
        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            if (GraphData != null)
            {
                bounds.Clear();
                // Keeps 40 units free on the right for the Y labels and unit, moves the left edge
                // 4 units in, and adds 50 units of height to the space the grid is divided into.
                dirtyRect.Width -= 40F;
                dirtyRect.Left += 4F;
                dirtyRect.Height += 50F;

                // Draw Text on Y Axis
                DrawTextOnYaxis(GraphData, canvas, dirtyRect);

                // Draw Text on X Axis
                DrawTextOnXaxis(GraphData, canvas, dirtyRect);

                // Draw Bar on graph tool
                DrawBar(GraphData, canvas, dirtyRect);
            }
        }

        private void DrawTextOnYaxis(BarGraphData drawable_Data, ICanvas canvas, RectF dirtyRect)
        {
            canvas.StrokeColor = LineColor;
            canvas.StrokeSize = 1;

            int yAxisTextCount = drawable_Data.YAxisTexts.Count;
            int xAxisTextCount = drawable_Data.XAxisTexts.Count;
            var graph_y_position = dirtyRect.Top;

            // Grid rows are spaced Height / count apart, starting at Top. With Height 300 and 6
            // texts the lines fall at Top, Top+50, and so on up to Top+250. The line length xCount
            // * (Width / xCount) comes out to the full Width.
            for (int i = 0; i < yAxisTextCount; i++)
            {
                canvas.DrawLine(dirtyRect.Left, graph_y_position, (xAxisTextCount * (dirtyRect.Width / xAxisTextCount)) + dirtyRect.Left, graph_y_position);
                if (!string.IsNullOrEmpty(drawable_Data.YAxisTexts[i]))
                {
                    // The first label is pushed down 4 units so that its offset of y - 5 does not
                    // put it above the top line.
                    DrawYAxisLabels(i == 0 ? graph_y_position + 4 : graph_y_position, drawable_Data.YAxisTexts[i], xAxisTextCount, canvas, dirtyRect);
                }
                graph_y_position += dirtyRect.Height / yAxisTextCount;
            }

            DrawYAxisUnit(drawable_Data, canvas, dirtyRect);
            if (IsDummyScreen)
            {
                canvas.DrawString(drawable_Data.XAxisUnit, dirtyRect.Left, dirtyRect.Height - dirtyRect.Height / yAxisTextCount + 9, dirtyRect.Width, 40, HorizontalAlignment.Center, VerticalAlignment.Top, TextFlow.ClipBounds, 0);
            }
        }

        private void DrawTextOnXaxis(BarGraphData drawable_Data, ICanvas canvas, RectF dirtyRect)
        {
            canvas.StrokeColor = LineColor;
            canvas.StrokeSize = 1;
            int xAxisTextCount = drawable_Data.XAxisTexts.Count;
            int yAxisTextCount = drawable_Data.YAxisTexts.Count;
            float graph_x_position = dirtyRect.Left;

            for (int i = 0; i < xAxisTextCount; i++)
            {
                // Vertical lines end at the lowest grid row (Height - Height / yCount). Outside
                // dummy mode they run 20 units further so that they reach into the label band.
                canvas.DrawLine(graph_x_position, dirtyRect.Top, graph_x_position, dirtyRect.Height - (dirtyRect.Height / yAxisTextCount) + (IsDummyScreen ? 0 : 20));
                if (!string.IsNullOrEmpty(drawable_Data.XAxisTexts[i]))
                {
                    DrawXAxisLabels(graph_x_position, drawable_Data.XAxisTexts[i], yAxisTextCount, canvas, dirtyRect);
                }
                // With Width 200 and 4 texts the step is 50, so lines sit at Left, Left+50,
                // Left+100 and Left+150. After the loop, the closing border is drawn at Left+200.
                graph_x_position += dirtyRect.Width / xAxisTextCount;
            }
            canvas.DrawLine(graph_x_position, dirtyRect.Top, graph_x_position, dirtyRect.Height - (dirtyRect.Height / yAxisTextCount) + dirtyRect.Top);
        }

        private void DrawXAxisLabels(float x, string xAxisLabel, int yAxixtextCount, ICanvas canvas, RectF rect)
        {
            canvas.FontColor = TextColor;
            canvas.FontSize = 10;
            canvas.Font = Microsoft.Maui.Graphics.Font.Default;
            // Each label starts 5 units right of its grid line, level with the lowest grid row, in
            // a 35 by 25 box.
            canvas.DrawString(xAxisLabel, x + 5, rect.Height - (rect.Height / yAxixtextCount), 35f, 25f, HorizontalAlignment.Left, VerticalAlignment.Center, TextFlow.ClipBounds, 0);
        }

        private void DrawYAxisLabels(float y, string yAxisLabel, float xAxixtextCount, ICanvas canvas, RectF rect)
        {
            if (!string.IsNullOrEmpty(yAxisLabel))
            {
                canvas.FontColor = TextColor;
                canvas.FontSize = 10;
                canvas.Font = Microsoft.Maui.Graphics.Font.Default;
                // Labels go 9 units past the right end of the grid lines, which is Width + 9.
                canvas.DrawString(yAxisLabel, (xAxixtextCount * (rect.Width / xAxixtextCount)) + 9, y - 5, 35.0f, 35.0f, HorizontalAlignment.Left, VerticalAlignment.Top, TextFlow.ClipBounds, 0);
            }
        }

        private void DrawYAxisUnit(BarGraphData drawable_Data, ICanvas canvas, RectF dirtyRect)
        {
            canvas.FontColor = TextColor;
            canvas.FontSize = 12;
            canvas.Font = Microsoft.Maui.Graphics.Font.DefaultBold;
            // The unit sits 14 units right of the grid, about halfway down to the lowest grid row.
            canvas.DrawString(drawable_Data.YAxisUnit, drawable_Data.XAxisTexts.Count * (dirtyRect.Width / drawable_Data.XAxisTexts.Count) + 14, (dirtyRect.Height - (dirtyRect.Height / drawable_Data.YAxisTexts.Count)) / 2 - 5, 85, 35, HorizontalAlignment.Left, VerticalAlignment.Top, TextFlow.ClipBounds, 0);
        }

        /// <summary>
        /// Bars with TotalHours below YAxisMinValue are skipped. The completion event fires only
        /// when the bar list is non-empty, and it fires after all bars are drawn.
        /// </summary>
        private void DrawBar(BarGraphData drawable_Data, ICanvas canvas, RectF drawableArea)
        {
            if (drawable_Data.ListOfBarData != null && drawable_Data.ListOfBarData.Count > 0)
            {
                foreach (BarData barData in drawable_Data.ListOfBarData)
                {
                    if (barData.ActivityData.TotalHours >= drawable_Data.YAxisMinValue)
                    {
                        DrawEachBarWithBarData(drawable_Data, barData, canvas, drawableArea);
                    }
                }
                OnGraphDrawCompleted?.Invoke(this, bounds);
            }
        }

        private void DrawEachBarWithBarData(BarGraphData barGraphData, BarData barData, ICanvas canvas, RectF drawableArea)
        {
            // A twelfth of the Y range. For a range of 0 to 24 this is 2 hours. Bars shorter than
            // this count as too small to tap when tooltips are enabled.
            double hourSpan = ((barGraphData.YAxisMaxValue - barGraphData.YAxisMinValue) / 12);
            var barRect = GetRectForEachBarForBarData(barGraphData, barData, drawableArea);
            // Both branches fill the bar at its real height. They differ only in the rectangle
            // recorded for hit-testing. For a short bar, the recorded rectangle is the one a
            // 30-minute value would produce at the same position.
            if (barData.ActivityData.TotalHours < hourSpan && IsToolTipOnBarAvailable)
            {
                BarData barDatatoDraw = new()
                {
                    ActivityDate = barData.ActivityDate,
                    ActivityData = new TimeSpan(0, 30, 0),
                    IsDataExists = barData.IsDataExists,
                    BarPosition = barData.BarPosition
                };

                var backBarRect = GetRectForEachBarForBarData(barGraphData, barDatatoDraw, drawableArea);

                FillRectWithColor(canvas, barRect, barData.IsDataExists ? BarColor : MissingValueColor);
                bounds.Add(new Tuple<RectF, BarData>(backBarRect, barData));
            }
            else
            {
                FillRectWithColor(canvas, barRect, barData.IsDataExists ? BarColor : MissingValueColor);
                bounds.Add(new Tuple<RectF, BarData>(barRect, barData));
            }
        }

        private static void FillRectWithColor(ICanvas canvas, RectF barRect, Color barColor)
        {
            canvas.FillColor = barColor;
            canvas.FillRectangle(barRect);
        }

        /// <summary>
        /// The horizontal scale is Width / (XAxisMaxValue - XAxisMinValue) per position. Each bar
        /// is half a slot wide and is offset a quarter slot so that it sits centred in the slot.
        /// The vertical scale maps the Y range onto the distance from zero to the lowest grid row.
        /// Example: Width 240 and an X range of 0 to 24 give xSpan 10, so BarPosition 3 gives a bar
        /// starting at Left+32.5 that is 5 wide. With Height 350, 7 Y texts and Top 0, the baseline
        /// is at 300. A Y range of 0 to 12 then gives a factor of 25, so 4 hours yields y = 200 and
        /// a bar height of 100.
        /// </summary>
        private static Rect GetRectForEachBarForBarData(BarGraphData barGraphData, BarData barData, RectF drawableArea)
        {
            double xSpan = ((barGraphData.XAxisTexts.Count * (drawableArea.Width / barGraphData.XAxisTexts.Count)) / (barGraphData.XAxisMaxValue - barGraphData.XAxisMinValue));
            double maxGridPointY = drawableArea.Height - (drawableArea.Height / barGraphData.YAxisTexts.Count) + drawableArea.Top;
            var yFactor = maxGridPointY / (barGraphData.YAxisMaxValue - barGraphData.YAxisMinValue);
            var x = drawableArea.Left + (xSpan * barData.BarPosition);
            double y = drawableArea.Top + yFactor * (barGraphData.YAxisMaxValue - barData.ActivityData.TotalHours);
            double width = xSpan / 2;
            return new Rect(x + (width / 2), y, width, maxGridPointY - y);
        }
    }
}
