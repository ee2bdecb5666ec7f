/*
 * Sets the flyout page's native layout direction from Device.FlowDirection whenever the element
 * changes.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class FlyoutPageRendererExt : FlyoutPageRenderer
    {
        public FlyoutPageRendererExt(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(VisualElement? oldElement, VisualElement? newElement)
        {
            base.OnElementChanged(oldElement, newElement);

            // Any value other than RightToLeft gives left-to-right.
            LayoutDirection = Device.FlowDirection == FlowDirection.RightToLeft ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr;
        }
    }
}
