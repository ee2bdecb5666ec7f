/*
 * Removes the extra font padding from a label's AppCompatTextView only when the device's default
 * locale country is "KR". Other locales and other control types are left unchanged, and detaching
 * does nothing.
 */
using AndroidX.AppCompat.Widget;
using Pelvitix.PellaRel.Application.Core.Effects;
using Microsoft.Maui.Controls.Platform;
using Java.Util;

namespace Pelvitix.PellaRel.Application.Droid.Effects
{
    public class HandleLabelPaddingEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Locale.Default.Country == "KR")
            {
                if (Control is AppCompatTextView control)
                {
                    control.SetIncludeFontPadding(false);
                }
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
