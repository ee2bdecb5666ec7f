/*
 * Android label renderer that copies the Forms element's AutomationId into the native view's
 * ContentDescription after each element property change, so that id is exposed as the view's
 * content description.
 */
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class AutomationLabelRenderer : LabelRenderer
    {
        public AutomationLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Control != null && Element != null)
            {
                Control.ContentDescription = Element.AutomationId;
            }
        }
    }
}
