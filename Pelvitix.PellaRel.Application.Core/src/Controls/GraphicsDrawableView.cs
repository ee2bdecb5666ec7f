using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using System.Collections.Generic;
using System.Linq;
using Font = Microsoft.Maui.Graphics.Font;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// The vitals chart that a <see cref="GraphicsBindableView"/> draws: X and Y axes with their
    /// labels, horizontal grid lines every <see cref="GridHeight"/>, a dashed average line, and one
    /// or two series of points joined by lines, placed by <see cref="GraphBounds"/>.
    /// </summary>
    public class GraphicsDrawableView : IDrawable
    {
        private const float MinorAxisLength = 5;
        private const float FontSize = 12;

        /// <summary>
        /// Which days have a symptom journal entry. This chart does not mark them; the platform
        /// graph shows them only in its journal-icon row.
        /// </summary>
        public List<bool> SymptomJournalExist { get; set; }

        public ChartBounds GraphBounds { get; set; }

        public List<GraphPointData> FirstGraphPlotData { get; set; }

        public List<GraphPointData> SecondGraphPlotData { get; set; }

        public List<string> XAxisMinors { get; set; }

        public List<string> YAxisMinors { get; set; }

        public string FontName { get; set; }

        public bool AnnotationEnabled { get; set; }

        public float GridHeight { get; set; }

        public float AverageValue { get; set; }

        public bool SecondGraphPlotEnabled { get; set; }

        /// <summary>
        /// The widest Y-axis label; the chart leaves room for it on the left.
        /// </summary>
        public string LargerString { get; set; }

        public void Draw(ICanvas canvas, RectF dirtyRect)
        {
            if (GraphBounds == null || XAxisMinors == null || dirtyRect.Width <= 0 || dirtyRect.Height <= 0)
            {
                return;
            }

            Font font = string.IsNullOrEmpty(FontName) ? Font.Default : new Font(FontName);
            canvas.Font = font;
            canvas.FontSize = FontSize;
            RectF area = GetGraphArea(canvas, font, dirtyRect);

            DrawXAxis(canvas, area);

            // Without Y labels the chart stops after the X axis and its labels.
            if (YAxisMinors == null || YAxisMinors.Count == 0)
            {
                return;
            }

            DrawYAxis(canvas, area);
            if (GridHeight > 0)
            {
                DrawGridLines(canvas, area);
            }

            if (AverageValue > 0)
            {
                DrawAverageLine(canvas, area, Colors.Blue);
            }

            DrawPointsAndLines(canvas, area, FirstGraphPlotData, Colors.Blue);
            if (SecondGraphPlotEnabled)
            {
                DrawPointsAndLines(canvas, area, SecondGraphPlotData, Colors.Orange);
            }
        }

        /// <summary>
        /// The area the data is drawn in: 5% of the height above and 20% below for the X labels;
        /// on the left 15% of the width, or room for <see cref="LargerString"/> when it is set.
        /// </summary>
        private RectF GetGraphArea(ICanvas canvas, Font font, RectF dirtyRect)
        {
            float left;
            float width;
            if (string.IsNullOrEmpty(LargerString))
            {
                left = dirtyRect.Width * 15 / 100;
                width = dirtyRect.Width - dirtyRect.Width * 20 / 100;
            }
            else
            {
                left = dirtyRect.Width * 5 / 100 + canvas.GetStringSize(LargerString, font, FontSize).Width;
                width = dirtyRect.Width - left - dirtyRect.Width * 5 / 100;
            }

            float top = dirtyRect.Height * 5 / 100;
            float height = dirtyRect.Height - dirtyRect.Height * 20 / 100;
            return new RectF(dirtyRect.Left + left, dirtyRect.Top + top, width, height);
        }

        /// <summary>
        /// Maps a data point into the graph area; larger Y values are drawn higher.
        /// </summary>
        private PointF ToDevicePoint(RectF area, float xValue, float yValue)
        {
            float x = area.X + area.Width / (GraphBounds.Right - GraphBounds.Left) * (xValue - GraphBounds.Left);
            float y = area.Y + area.Height - area.Height / (GraphBounds.Top - GraphBounds.Bottom) * (yValue - GraphBounds.Bottom);
            return new PointF(x, y);
        }

        private void DrawXAxis(ICanvas canvas, RectF area)
        {
            canvas.StrokeColor = Colors.LightGray;
            canvas.StrokeSize = 1;
            canvas.DrawLine(area.Left, area.Bottom, area.Right, area.Bottom);

            // The width is split into Count + 1 slots: a tick at the left edge, one labelled tick
            // per label, and a closing tick at the right edge.
            float slotWidth = area.Width / (XAxisMinors.Count + 1);
            canvas.StrokeColor = Colors.DarkGray;
            canvas.FontColor = Colors.Navy;
            for (int index = 0; index <= XAxisMinors.Count + 1; index++)
            {
                float x = area.Left + slotWidth * index;
                canvas.DrawLine(x, area.Bottom, x, area.Bottom + MinorAxisLength);
                if (index > 0 && index <= XAxisMinors.Count)
                {
                    canvas.DrawString(XAxisMinors[index - 1], x - slotWidth / 2, area.Bottom + MinorAxisLength + 3, slotWidth, FontSize * 2, HorizontalAlignment.Center, VerticalAlignment.Top);
                }
            }
        }

        private void DrawYAxis(ICanvas canvas, RectF area)
        {
            canvas.StrokeColor = Colors.LightGray;
            canvas.StrokeSize = 1;
            canvas.DrawLine(area.Left, area.Bottom, area.Left, area.Top);

            // The labels are spread evenly from the bottom of the area to its top.
            float step = YAxisMinors.Count > 1 ? area.Height / (YAxisMinors.Count - 1) : 0;
            canvas.StrokeColor = Colors.DarkGray;
            canvas.FontColor = Colors.Navy;
            for (int index = 0; index < YAxisMinors.Count; index++)
            {
                float y = area.Bottom - step * index;
                canvas.DrawLine(area.Left, y, area.Left - MinorAxisLength, y);
                canvas.DrawString(YAxisMinors[index], 0, y - FontSize, area.Left - MinorAxisLength - 10, FontSize * 2, HorizontalAlignment.Right, VerticalAlignment.Center);
            }
        }

        /// <summary>
        /// Horizontal lines every <see cref="GridHeight"/> from one step above the bottom bound up
        /// to the top bound.
        /// </summary>
        private void DrawGridLines(ICanvas canvas, RectF area)
        {
            canvas.StrokeColor = Colors.LightGray;
            canvas.StrokeSize = 0.5f;
            for (float value = GraphBounds.Bottom + GridHeight; value <= GraphBounds.Top; value += GridHeight)
            {
                PointF start = ToDevicePoint(area, GraphBounds.Left, value);
                PointF end = ToDevicePoint(area, GraphBounds.Right, value);
                canvas.DrawLine(start, end);
            }
        }

        private void DrawAverageLine(ICanvas canvas, RectF area, Color color)
        {
            PointF start = ToDevicePoint(area, GraphBounds.Left, AverageValue);
            PointF end = ToDevicePoint(area, GraphBounds.Right, AverageValue);
            canvas.StrokeColor = color;
            canvas.StrokeSize = 2;
            canvas.StrokeDashPattern = new float[] { 20, 5 };
            canvas.DrawLine(start, end);
            canvas.StrokeDashPattern = null;

            canvas.FontColor = color;
            canvas.DrawString(TranslateExtensionForViewModel.Localize("average_text"), 0, start.Y - FontSize, start.X - 10, FontSize * 2, HorizontalAlignment.Right, VerticalAlignment.Center);
        }

        /// <summary>
        /// Joins the points in list order, then draws each point as a ring over the line ends, with
        /// its value above it when <see cref="AnnotationEnabled"/>.
        /// </summary>
        private void DrawPointsAndLines(ICanvas canvas, RectF area, List<GraphPointData> points, Color color)
        {
            if (points == null || points.Count == 0)
            {
                return;
            }

            List<PointF> devicePoints = points.Select(point => ToDevicePoint(area, point.XValue, point.YValue)).ToList();
            canvas.StrokeColor = color;
            canvas.StrokeSize = 3;
            for (int index = 0; index < devicePoints.Count - 1; index++)
            {
                canvas.DrawLine(devicePoints[index], devicePoints[index + 1]);
            }

            for (int index = 0; index < devicePoints.Count; index++)
            {
                PointF point = devicePoints[index];
                canvas.FillColor = color;
                canvas.FillCircle(point, 5);
                canvas.FillColor = Colors.White;
                canvas.FillCircle(point, 3);
                if (AnnotationEnabled)
                {
                    canvas.FontColor = color;
                    canvas.DrawString(points[index].YValue.ToString(DateTimeExtension.ApplyCultureInfo()), point.X - 40, point.Y - 7 - FontSize * 2, 80, FontSize * 2, HorizontalAlignment.Center, VerticalAlignment.Bottom);
                }
            }
        }
    }
}
