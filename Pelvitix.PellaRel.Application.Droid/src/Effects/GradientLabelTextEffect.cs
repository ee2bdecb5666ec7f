/*
 * Paints a label's text with a vertical linear gradient on Android. On attach it copies the start
 * and stop colours from the shared GradientLabelTextEffect on the same element, turns off font
 * padding, copies AutomationId into ContentDescription, and on API 26 and later justifies text
 * between words. It then subscribes to LayoutChange, so the gradient shader is built only after
 * layout, once the parent and control heights are known.
 */
using Android.Graphics;
using Android.Widget;
using Pelvitix.PellaRel.Application.Core.Effects;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;
using System.Linq;
using AndroidApp = Android.App;

namespace Pelvitix.PellaRel.Application.Droid.Effects
{
    public class GradientLabelTextEffect : PlatformEffect
    {
        public Microsoft.Maui.Graphics.Color StartColor { get; set; }

        public Microsoft.Maui.Graphics.Color StopColor { get; set; }

        protected override void OnAttached()
        {
            // If the element has no shared gradient effect, the colour properties keep whatever
            // values they already hold.
            if (this.Element.Effects.FirstOrDefault(e => e is Core.Effects.GradientLabelTextEffect) is Core.Effects.GradientLabelTextEffect effect)
            {
                this.StartColor = effect.StartColor;
                this.StopColor = effect.StopColor;
            }

            if (this.Control is TextView text)
            {
                text.SetIncludeFontPadding(false);
                // No shader exists yet at attach time; the first gradient appears on the next
                // layout pass.
                this.Control.LayoutChange += this.Control_LayoutChange;
                ////Accessibility
                if (this.Control != null && this.Element != null)
                {
                    this.Control.ContentDescription = this.Element.AutomationId;
                }

                ////Feature #6907:UI: Uploading - "Finalizing" screen - Sentences are not getting Justified 
                if (this.Control != null && (int)Android.OS.Build.VERSION.SdkInt >= 26)
                        text.JustificationMode = Android.Text.JustificationMode.InterWord;
            }
        }

        ////This is to run the updateview after complete layout of the control is done
        private void Control_LayoutChange(object? sender, Android.Views.View.LayoutChangeEventArgs e)
        {
            this.UpdateView();
        }

        private void UpdateView()
        {
            if (this.Control is TextView textView)
            {
                // Each layout forces the text size to 16, overriding the label's own font size
                // before the shader is applied.
                textView.TextSize = 16f;
                textView.Invalidate();
                if (Shader.TileMode.Clamp != null)
                {
                    // The gradient runs top to bottom from y = 0 to the parent's height, or the
                    // control's height when there is no parent. For a parent 200 px tall,
                    // StartColor is at the top, StopColor at y = 200, and Clamp holds StopColor
                    // beyond that.
                    var myToDrawBrush = new LinearGradient(0, 0, 0, (this.Control.Parent != null) ? ((Android.Views.View)this.Control.Parent).Height : this.Control.Height, this.StartColor.ToAndroid(), this.StopColor.ToAndroid(), Shader.TileMode.Clamp);
                    var paintShader = textView.Paint;
                    paintShader?.SetShader(myToDrawBrush);
                }
            }
        }

        protected override void OnDetached()
        {
        }
    }
}
