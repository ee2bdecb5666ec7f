/*
 * Applies an ExtendedButton's HorizontalTextAlignment to the native button as gravity. It also
 * clears the text transformation, so the caption keeps its own casing instead of Android's default
 * all caps. ToDroidHorizontalGravity picks left or right from the device flow direction.
 */
using Android.Content;
using Pelvitix.PellaRel.Application.Core.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class ExtendedButtonRenderer : ButtonRenderer
    {
        public ExtendedButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (Control != null && e.NewElement != null)
            {
                // The cast throws if this renderer receives a plain Button.
                Control.Gravity = ToDroidHorizontalGravity(((ExtendedButton)e.NewElement).HorizontalTextAlignment);
                Control.TransformationMethod = null;
            }
        }

        public static global::Android.Views.GravityFlags ToDroidHorizontalGravity(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Center:
                    return global::Android.Views.GravityFlags.CenterHorizontal;

                case TextAlignment.End:
                    // In right-to-left layouts End maps to Left and Start to Right. Any other
                    // value falls back to the Start mapping.
                    return Device.FlowDirection.Equals(FlowDirection.RightToLeft) ?
                        global::Android.Views.GravityFlags.Left : global::Android.Views.GravityFlags.Right;

                case TextAlignment.Start:
                    return Device.FlowDirection.Equals(FlowDirection.RightToLeft) ?
                       global::Android.Views.GravityFlags.Right : global::Android.Views.GravityFlags.Left;
                default:
                    return Device.FlowDirection.Equals(FlowDirection.RightToLeft) ?
                       global::Android.Views.GravityFlags.Right : global::Android.Views.GravityFlags.Left;
            }
        }
    }
}
