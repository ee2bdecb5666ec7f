/*
 * Copies each Path element's AutomationId onto its native Android view as the ContentDescription,
 * where UI automation tools can find it.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public enum AnnotationTextPosition { NOTEXT, LEFT, TOP, RIGHT, BOTTOM, TOPLEFT, TOPRIGHT, BOTTOMLEFT, BOTTOMRIGHT };

    public class AutomationPathRenderer : PathRenderer
    {
        public AutomationPathRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.OnElementPropertyChanged(sender, args);
            if (Element == null || Control == null)
            {
                return;
            }

            // This runs after any element property change, not only AutomationId, so the
            // description is set only once some property changes and both Element and Control
            // exist.
            Control.ContentDescription = Element.AutomationId;
        }
    }
}
