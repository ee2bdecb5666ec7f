/*
 * Android renderer for FormattedLabel. Each time the element changes, it sets the text direction
 * and alignment from the current UI culture, adds fixed extra line spacing, and then asks the
 * native view to lay itself out again.
 */
using Android.Content;
using Android.Views;
using Pelvitix.PellaRel.Application.Core.Controls;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Util.TypedValue;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{

    class FormattedLabelRenderer : LabelRenderer
    {
        public FormattedLabelRenderer(Context context) : base(context)
        {
        }

        protected FormattedLabel FormattedLabel { get; private set; }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // OldElement is null when the renderer first attaches, and the typed reference is
            // cached only at that moment.
            if (e.OldElement == null)
            {
                FormattedLabel = (FormattedLabel)Element;
            }

            // Right-to-left cultures get RTL direction with right gravity, and all others get LTR
            // with left gravity, so a language switch shows up on the next element change.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                Control.TextDirection = TextDirection.Rtl;
                Control.Gravity = GravityFlags.Right;
            }
            else
            {
                Control.TextDirection = TextDirection.Ltr;
                Control.Gravity = GravityFlags.Left;
            }

            // The 4 dip are converted to pixels with the screen density (on a 2.0-density screen,
            // 8 px) and added to every line's height; the multiplier 1 leaves the normal spacing
            // unscaled.
            Control.SetLineSpacing(ApplyDimension(ComplexUnitType.Dip, 4, Context?.Resources.DisplayMetrics), 1);

            UpdateLayout();
        }
    }
}
