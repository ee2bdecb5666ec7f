/*
 * Finds an on-screen anchor point for a Forms view, in density-independent units, from the native
 * renderer's screen location. The point is shifted by half the measured width in left-to-right
 * layouts and moved down to the view's vertical middle.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Provider.MediaStore;
using Point = System.Drawing.Point;

namespace Pelvitix.PellaRel.Application.Droid
{
    public class ViewHelper : IViewHelper
    {

        /// <summary>
        /// Returns a screen point in density-independent units: at density 2, a raw y of 400 on a
        /// view 100 units high gives (400 + 100) / 2 = 250.
        /// </summary>
        public Xamarin.Forms.Point? GetCoordinates(VisualElement view)
        {
            var renderer = Xamarin.Forms.Platform.Android.Platform.GetRenderer(view);
            var pos = new int[2];
            var density = renderer.View.Context.Resources.DisplayMetrics.Density;
            renderer.View.GetLocationOnScreen(pos);
            // Only in left-to-right layouts is x moved by half the measured width. Abs keeps the
            // result non-negative, e.g. x 30 with width 200 gives |30 − 100| = 70.
            if (renderer.View.LayoutDirection == LayoutDirection.Ltr)
            {
                pos[0] = Math.Abs(pos[0] - renderer.View.MeasuredWidth / 2);
            }
            // view.Height is in Forms units, so it is multiplied by density to match the pixel
            // location before halving.
            pos[1] = pos[1] + (int)(view.Height * density / 2);
            return new Xamarin.Forms.Point(pos[0] / density, pos[1] / density);
        }
    }
}
