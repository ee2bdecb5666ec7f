/*
 * Frame renderer that paints a white speech-bubble shape behind the frame's content, with an arrow
 * on top or bottom or no arrow. The shape is built into a Path by DrawingUtility through a
 * GraphicContext, sized to the canvas, and filled before the base frame draws. Changes to arrow
 * direction, arrow position or height trigger a redraw.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Droid.Utility;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AndroidView = Android.Views;
using Color = Xamarin.Forms.Color;
using Rectangle = Xamarin.Forms.Rectangle;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class OnBoardingContentFrameRenderer : FrameRenderer
    {
        /// <summary>
        /// Screen density used by Pixel, refreshed at the start of each Draw before any conversion.
        /// </summary>
        private float v_Density;

        public OnBoardingContentFrameRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Converts dp to pixels, e.g. 9 dp at density 2.0 becomes 18 px.
        /// </summary>
        private float Pixel(float val)
        {
            return val * v_Density;
        }

        protected override void OnElementPropertyChanged(object? sender, PropertyChangedEventArgs? e)
        {
            base.OnElementPropertyChanged(sender, e);
            // These properties change the shape, so the view is invalidated to draw again.
            if (e?.PropertyName == OnBoardingContentFrame.ArrowDirectionProperty.PropertyName ||
                e?.PropertyName == OnBoardingContentFrame.ArrowPositionPercentageProperty.PropertyName ||
                e?.PropertyName == VisualElement.HeightProperty.PropertyName)
            {
                Invalidate();
            }
        }

        public override void Draw(Canvas? canvas)
        {
            if (canvas != null)
            {
                using Paint? paint = new Paint();
                v_Density = Resources.DisplayMetrics.Density;
                // The arrow is 9 by 13 dp, scaled to pixels at the current density.
                var arrowWidth = Pixel(9);
                var arrowHeight = Pixel(13);
                paint.StrokeWidth = 0;
                paint.SetStyle(Paint.Style.Fill);
                paint.Color = global::Android.Graphics.Color.White;

                if (Element != null)
                {
                    var path = new Path();
                    IGraphicContext graph = new GraphicContext(path);
                    var drawingUtility = new DrawingUtility();

                    Rectangle displayBounds = new(0, 0, canvas.Width, canvas.Height);

                    var contentFrame = (OnBoardingContentFrame)Element;
                    var arrowPosition = contentFrame.ArrowDirection;
                    var arrowPositionPercentage = contentFrame.ArrowPositionPercentage;
                    // Percentages outside 0 to 100 fall back to the centre, e.g. 120 becomes 50.
                    if ((arrowPositionPercentage < 0) || (arrowPositionPercentage > 100))
                    {
                        arrowPositionPercentage = 50;
                    }

                    // LeftorRight uses DrawRectWithoutArrow, while any direction other than Top or
                    // LeftorRight gets the bottom arrow.
                    if (arrowPosition == ArrowPosition.LeftorRight)
                    {
                        drawingUtility.DrawRectWithoutArrow(graph, displayBounds, arrowWidth);
                    }
                    else if (arrowPosition.Equals(ArrowPosition.Top))
                    {
                        drawingUtility.DrawTopArrowRect(graph, displayBounds, arrowWidth, arrowHeight, arrowPositionPercentage);
                    }
                    else
                    {
                        drawingUtility.DrawBottomArrowRect(graph, displayBounds, arrowWidth, arrowHeight, arrowPositionPercentage);
                    }

                    path.Close();

                    // Filled before base.Draw so the frame's own content is painted over the
                    // shape.
                    canvas.DrawPath(path, paint);
                }
            }

            // Called even with a null canvas or element, in which case no custom shape is painted.
            base.Draw(canvas);
        }
    }
}
