/*
 * Copies the label's IsEnabled onto the native text view when the element is attached, so Android
 * draws its disabled state; later IsEnabled changes are not reapplied.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class EnabledLabelRenderer : LabelRenderer
    {
        public EnabledLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);
            if (Control != null && Element != null)
            {
                Control.Enabled = Element.IsEnabled;
            }
        }
    }
}
