/*
 * Draws a ToolTip box view as an outlined or filled rectangle inset from the canvas edges, with a
 * triangular pointer on top. On each OnDraw, fill type, alignment and colour are copied from the
 * element into a private ToolTip, and the canvas-relative path is drawn once in ToolTipColor.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Pelvitix.PellaRel.Application.Droid.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using CoreToolTip = Pelvitix.PellaRel.Application.Core.Controls.ToolTip;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class ToolTipRenderer : BoxRenderer
    {
        private const int LineWidth = 3;
        private readonly CoreToolTip tooltip = new CoreToolTip();
        public ToolTipRenderer() : base(PelvitixApplicationAndroid.Instance)
        {
        }

        protected override void OnDraw(Canvas? canvas)
        {
            if (canvas == null)
            {
                return;
            }

            tooltip.ToolTipIsFillType = ((CoreToolTip)Element).ToolTipIsFillType;
            tooltip.ToolTipAlignment = ((CoreToolTip)Element).ToolTipAlignment;
            tooltip.ToolTipColor = ((CoreToolTip)Element).ToolTipColor;

            var toolColor = tooltip.ToolTipColor.ToAndroid();
            var get_density = Resources!.DisplayMetrics!.Density;

            Paint currentPaint = new Paint
            {
                Color = toolColor,
                StrokeWidth = 1F
            };

            // The sides are inset 5% of the width, the top sits at 15% of the height and the
            // bottom at 97%. A 400 by 200 canvas gives x from 20 to 380 and y from 30 to 194.
            float x1 = canvas.Width * 5 / 100;
            float y1 = canvas.Height - canvas.Height * 85 / 100;
            float x2 = 0;
            float x3 = canvas.Width - canvas.Width * 5 / 100;
            float y3 = canvas.Height - canvas.Height * 3 / 100;
            float x4 = canvas.Width - canvas.Width * 5 / 100;

            // Center, Start, End and FullEnd start the pointer at 50%, 20%, 70% and 90% of the
            // width; any other value leaves it at 0.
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
                x2 = canvas.Width - (canvas.Width * 10) / 100;
            }

            // The pointer is 10 pixels high and 20 wide, rising above the top edge from x2 to
            // x2+20.
            PointF[] points = new[]
           {
                new PointF(x1, y1),
                new PointF(x2, y1),
                new PointF(x2 + 10, y1 - 10),
                new PointF(x2 + 20, y1),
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
            if (tooltip.ToolTipIsFillType)
            {
                currentPaint.SetStyle(Paint.Style.Fill);
            }
            else
            {
                currentPaint.SetStyle(Paint.Style.Stroke);
            }
            // Line width is three times the display density in pixels, replacing the 1 set above.
            currentPaint.StrokeWidth = get_density * LineWidth;
            canvas.DrawPath(path, currentPaint);
        }
    }
}
