using Android.Content;
using Android.OS;
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Controls.Platform;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{ 
    public class CustomShadowFrameRenderer : FrameRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomShadowFrameRenderer"/> class.
        /// </summary>
        /// <param name="context">Context to pass.</param>
        public CustomShadowFrameRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Occurs when property has been changed for shadow frame .
        /// </summary>
        /// <param name="e">The event args .</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.Frame> e)
        {
            base.OnElementChanged(e);

            // NewElement is null when the renderer is detached; only frames with HasShadow get the
            // custom shadow color.
            if (e.NewElement != null && e.NewElement.HasShadow)
            {
                // The cast requires every shadowed Frame handled here to be a CustomShadowFrame,
                // or it throws InvalidCastException.
                this.SetOutlineSpotShadowColor(((CustomShadowFrame)e.NewElement).ShadowColor.ToAndroid());
                // Zeroing the extra Z offset leaves the shadow depth to the elevation alone.
                this.TranslationZ = 0;
            }
        }
    }
}
