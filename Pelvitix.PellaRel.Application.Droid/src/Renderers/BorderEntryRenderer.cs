/*
 * Android renderer for the BorderEntry control. It replaces the native entry's background with a
 * rectangle drawn only as an outline, and the outline takes the element's CursorColor, so the
 * field shows a one-color border.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Pelvitix.PellaRel.Application.Core.Controls;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class BorderEntryRenderer : EntryRenderer
    {
        public BorderEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(
            ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // Control is the native text view and stays null until the platform view exists, so
            // the background is swapped only after it has been created.
            if (Control != null)
            {
                GradientDrawable gd = new GradientDrawable();
                gd.SetColor(Color.DarkGray.ToArgb());

                var shape = new ShapeDrawable(new RectShape());

                if (shape.Paint != null)
                {
                    // The cast assumes this renderer is attached only to BorderEntry elements; any
                    // other Entry throws InvalidCastException here. Stroke style draws just the
                    // rectangle's edge, so the interior is not filled.
                    shape.Paint.Color = ((BorderEntry)Element).CursorColor.ToAndroid();
                    shape.Paint.SetStyle(Paint.Style.Stroke);
                }
                Control.Background = shape;
            }
        }
    }
}
