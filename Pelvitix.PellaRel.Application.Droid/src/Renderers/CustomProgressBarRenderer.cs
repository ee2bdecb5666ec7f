/*
 * Makes the unfilled track of a Forms ProgressBar transparent by tinting the native progress
 * background once the element is attached, so only the filled portion stays visible.
 */
using Android.Content;
using Android.Content.Res;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class CustomProgressBarRenderer : ProgressBarRenderer
    {
        public CustomProgressBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ProgressBar> e)
        {
            base.OnElementChanged(e);

            Control.ProgressBackgroundTintList = ColorStateList.ValueOf(Xamarin.Forms.Color.Transparent.ToAndroid());
        }
    }
}
