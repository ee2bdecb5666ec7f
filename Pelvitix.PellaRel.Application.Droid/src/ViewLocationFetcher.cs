/*
 * Returns an element's bounds as a rectangle, in density-independent units, or in raw pixels when
 * inPixels is set. When the parent's native view is a ViewGroup, the bounds are relative to that
 * parent. Otherwise they are window coordinates measured below the status bar. Missing display
 * metrics give an empty rectangle.
 */
using Android.Graphics;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using System.Drawing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Point = System.Drawing.Point;

namespace Pelvitix.PellaRel.Application.Droid
{
    public class ViewLocationFetcher : IViewLocationFetcher
    {
        public RectangleF GetCoordinates(VisualElement element, VisualElement parentElement, bool inPixels = false)
        {
            float x, y, height, width;
            var view = Platform.GetRenderer(element).View;
            var displayMetrics = view?.Context?.Resources?.DisplayMetrics;
            
            if (displayMetrics != null)
            {
                // A density of 1 leaves pixels unchanged; at density 3, a 300-pixel width becomes
                // 100.
                float density = inPixels ? 1f : displayMetrics.Density;
                var parentView = Platform.GetRenderer(parentElement).View;
                if (parentView is Android.Views.ViewGroup parentViewGroup)
                {
                    var rect = new Android.Graphics.Rect();
                    view.GetDrawingRect(rect);
                    // Converts the view's own drawing rect into the parent's coordinates, so Left
                    // and Top become offsets within the parent.
                    parentViewGroup.OffsetDescendantRectToMyCoords(view, rect);
                    x = rect.Left / density;
                    y = rect.Top / density;
                    width = rect.Width() / density;
                    height = rect.Height() / density;
                }
                else
                {
                    var visibleFrame = new Android.Graphics.Rect();
                    view.GetWindowVisibleDisplayFrame(visibleFrame);
                    // The top of the visible display frame is taken as the status bar height and
                    // subtracted from the window y, e.g. y 200 with a 72-pixel bar at density 2
                    // gives (200 − 72) / 2 = 64.
                    int statusBarHeight = visibleFrame.Top;
                    int[] location = new int[2];
                    view.GetLocationInWindow(location);
                    x = location[0] / density;
                    y = (location[1] - statusBarHeight) / density;
                    width = view.Width / density;
                    height = view.Height / density;
                }
                
                return new RectangleF(x, y, width, height);
            }
            else
                return new RectangleF();
        }
    }
}
