/*
 * Draws a ToolTipFrame as a canvas-filling rectangle with a triangular pointer on its top edge.
 * OnDraw fills the outline in ToolTipFillColor, then draws it again in ToolTipColor. That second
 * pass is filled or stroked at twice the display density, depending on ToolTipIsFillType.
 * ToolTipAlignment places the pointer.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Pelvitix.PellaRel.Application.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Util;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class ToolTipFrameRenderer : FrameRenderer
    {
        private const int LineWidth = 2;
        public ToolTipFrameRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            // Layout views skip OnDraw by default; without this call the shape is never drawn.
            SetWillNotDraw(false);
        }

        protected override void OnDraw(Canvas? canvas)
        {
            if (canvas == null || canvas.Width == 0 || canvas.Height == 0)
            {
                return;
            }

            ToolTipFrame tooltip = (ToolTipFrame)Element;
            var position = tooltip.ToolTipPoint;

            var toolColor = tooltip.ToolTipColor.ToAndroid();
            var toolFillColor = tooltip.ToolTipFillColor.ToAndroid();

            var get_density = Resources!.DisplayMetrics!.Density;

            Paint currentPaint = new Paint
            {
                Color = toolColor,
                StrokeWidth = 1F
            };

            Paint currentPaintFillColor = new Paint
            {
                Color = toolFillColor,
                StrokeWidth = 0
            };

            float x1 = 0;
            float y1 = 0;
            var x2 = 0f;
            float x3 = canvas.Width;
            float y3 = canvas.Height;
            float x4 = canvas.Width;

            // Center, Start and End put x2 at 50%, 20% and 70% of the width, so a 400-pixel canvas
            // gives 200, 80 and 280. FullEnd uses ToolTipPoint.X in pixels minus 10, and other
            // values leave 0.
            if (tooltip.ToolTipAlignment == "Center")
            {
                x2 = canvas.Width - canvas.Width * 50 / 100;
            }
            else if (tooltip.ToolTipAlignment == "Start")
            {
                x2 = canvas.Width - (canvas.Width * 80) / 100;
            }
            else if (tooltip.ToolTipAlignment == "End")
            {
                x2 = canvas.Width - (canvas.Width * 30) / 100;
            }
            else if (tooltip.ToolTipAlignment == "FullEnd")
            {
                x2 = (float)position.X * get_density - 10;
            }

            // The outline runs from top-left to x2, up to a tip 20 pixels above the top at x2+24,
            // and back down at x2+48. It then goes to top-right, bottom-right and bottom-left.
            PointF[] points = new[]
           {
                new PointF(x1, y1),
                new PointF(x2, y1),
                new PointF(x2 + 24, y1 - 20),
                new PointF(x2 + 48, y1),
                new PointF(x3, y1),
                new PointF(x4, y3),
                new PointF(x1, y3)
            };
            Path path = new Path();
            path.MoveTo(points[0].X, points[0].Y);

            for (int i = 1; i < points.Length; i++)
            {
                path.LineTo(points[i].X, points[i].Y);
            }
            path.Close();
            currentPaintFillColor.SetStyle(Paint.Style.Fill);
            canvas.DrawPath(path, currentPaintFillColor);

            if (tooltip.ToolTipIsFillType)
            {
                currentPaint.SetStyle(Paint.Style.Fill);
            }
            else
            {
                currentPaint.SetStyle(Paint.Style.Stroke);
            }
            // At density 3 this makes a 6-pixel outline, replacing the initial width of 1.
            currentPaint.StrokeWidth = get_density * LineWidth;
            canvas.DrawPath(path, currentPaint);
        }
    }
}
