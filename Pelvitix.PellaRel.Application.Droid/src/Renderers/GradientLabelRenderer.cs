/*
 * Android renderer for GradientLabel that paints the text with a vertical linear gradient, from
 * StartColor at the top to EndColor at the bottom. The gradient depends on the native view's
 * height, so UpdateView rebuilds it when the element is attached, after every layout change of the
 * native view and after every element property change. Font padding is removed, and on API 26 and
 * later inter-word justification is turned on.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Pelvitix.PellaRel.Application.Core.Controls;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class GradientLabelRenderer : LabelRenderer
    {
        public GradientLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(
            ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            // Removing font padding drops the extra space above and below the text, so the view's
            // height, which the gradient spans, sits closer to the glyphs.
            Control?.SetIncludeFontPadding(false);
            if (Control is not null)
            {
                // Height is 0 before the first layout, so the shader is rebuilt from this handler
                // once the real height is known.
                Control.LayoutChange += Control_LayoutChange;

                if (Control is not null && Element is not null)
                {
                    // AutomationId is copied into ContentDescription so the view can be located by
                    // that id through the Android accessibility tree.
                    Control.ContentDescription = Element.AutomationId;
                }

                // JustificationMode exists only from API level 26, so older devices keep the
                // default alignment.
                if (Control is not null && (int)Build.VERSION.SdkInt >= 26)
                {
                    Control.JustificationMode = Android.Text.JustificationMode.InterWord;
                }
            }

            UpdateView();
        }


        private void Control_LayoutChange(object sender, LayoutChangeEventArgs e)
        {
            UpdateView();
        }

        protected override void OnElementPropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            UpdateView();
        }

        private void UpdateView()
        {
            if (Control is not null)
            {
                // The cast assumes the element is a GradientLabel.
                var label = (GradientLabel)Element;

                // Once a shader is set on the paint, the colors drawn come from the shader and not
                // from this white text color.
                label.TextColor = Xamarin.Forms.Color.White;

                if (Android.Graphics.Shader.TileMode.Clamp is not null)
                {
                    // The gradient runs from (0,0) down to (0,Height), so it changes only
                    // vertically, and Clamp extends the end colors past that range; for a view 48
                    // px tall, row 24 gets the midpoint color.
                    var gradiant = new LinearGradient(
                        0,
                        0,
                        0,
                        Control.Height,
                        label.StartColor.ToAndroid(),
                        label.EndColor.ToAndroid(),
                        Android.Graphics.Shader.TileMode.Clamp);

                    Control.Paint?.SetShader(gradiant);
                }

                // The Android TextSize setter uses sp, so each update fixes the size at 16 sp
                // regardless of the element's FontSize.
                Control.TextSize = 16f;

                // Invalidate requests a redraw so the new shader takes effect.
                Control.Invalidate();
            }
        }
    }
}
