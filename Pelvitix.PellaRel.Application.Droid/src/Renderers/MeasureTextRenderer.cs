/*
 * Decides whether a MeasureText element's TextToMeasure fits on one line and writes the answer to
 * IsFitToSingleLine. A TextToMeasure change invalidates the view. Each OnDraw then loads the font
 * from app assets, measures the text bounds with a Paint and compares the width plus 10 to the
 * element's width.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Droid.Services;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class MeasureTextRenderer : BoxRenderer
    {
        private float v_Density;
        private string? v_FontName;
        private double v_FontSize;
        public MeasureTextRenderer() : base(PelvitixApplicationAndroid.Instance)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == MeasureText.TextToMeasureProperty.PropertyName)
            {
                Invalidate();
            }
        }

        protected override void OnDraw(Canvas? canvas)
        {
            base.OnDraw(canvas);
            if (Element == null || Element.Bounds.Width <= 0 || Element.Bounds.Height <= 0)
            {
                return;
            }
            var appfontName = ((MeasureText)Element).FontName;
            // FontName must contain '#', and the part before it is the asset file name, so
            // "Font.ttf#Family" gives "Font.ttf". Without '#', IndexOf returns -1 and Substring
            // throws.
            var fontIndex = appfontName.IndexOf('#');
            v_FontName = appfontName.Substring(0, fontIndex);
            v_FontSize = ((MeasureText)Element).FontSize;
            var text = ((MeasureText)Element).TextToMeasure;

            v_Density = Resources!.DisplayMetrics!.Density;
            var textbound = GetTextBound(text).Width() + 10;
            // Equal widths count as not fitting: a bound of 190 plus 10 makes 200, which against a
            // width of 200 sets false.
            if (textbound >= Element.Bounds.Width)
            {
                ((MeasureText)Element).IsFitToSingleLine = false;
                return;
            }
            ((MeasureText)Element).IsFitToSingleLine = true;
        }

        private Rect GetTextBound(string text)
        {
            var paint = new Paint();
            paint.SetStyle(Paint.Style.FillAndStroke);
            paint.StrokeWidth = v_Density * 1f;
            paint.Color = Android.Graphics.Color.DarkGray;
            var typeface = Typeface.CreateFromAsset(Context!.Assets, v_FontName);

            paint.SetTypeface(typeface);
            paint.TextSize = (float)v_FontSize;
            var rect = new Rect();
            paint.GetTextBounds(text, 0, text.Length, rect);
            return rect;
        }
    }
}
