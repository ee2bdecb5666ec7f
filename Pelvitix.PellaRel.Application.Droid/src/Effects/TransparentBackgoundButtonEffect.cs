/*
 * Clears the native background drawable of an Android Button when attached. Other control types
 * are ignored, and detaching does not restore the background.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using Microsoft.Maui.Controls.Platform;
using AndroidApp = Android.App;
namespace Pelvitix.PellaRel.Application.Droid.Effects
{
    public class TransparentBackgoundButtonEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (this.Control is Android.Widget.Button control)
            {
                control.Background = null;
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
