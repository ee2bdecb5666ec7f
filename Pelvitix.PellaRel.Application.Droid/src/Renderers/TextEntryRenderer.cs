using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views.InputMethods;
using Android.Widget;
using Pelvitix.PellaRel.Application.Core.Controls;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AEntryRenderer = Xamarin.Forms.Platform.Android.EntryRenderer;
using AColor = Android.Graphics.Color;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    /// <summary>
    /// Text entry renderer.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.Platform.Android.EntryRenderer" />
    public class TextEntryRenderer : AEntryRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextEntryRenderer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TextEntryRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Called when [element changed].
        /// </summary>
        /// <param name="e">The <see cref="Xamarin.Forms.Platform.Android.ElementChangedEventArgs{TextEntry}"/> instance containing the event data.</param>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            var control = (TextEntry)Element;

            if (Control != null)
            {
                SetAscillNumberPadIfRequired(control);
                // A transparent background drawable removes the native underline of the Android
                // edit text.
                var gd = new GradientDrawable();
                gd.SetColor(AColor.Transparent);
                Control.SetBackground(gd);

                Thickness thickness = ((TextEntry)Element).Padding;
                // Padding is applied only when at least one side is non-zero after truncation to
                // int, so a padding of 0.5 leaves the native default padding in place.
                if ((int)thickness.Left != 0 || (int)thickness.Right != 0 || (int)thickness.Top != 0 || (int)thickness.Bottom != 0)
                {
                    Control.SetPadding((int)thickness.Left, (int)thickness.Top, (int)thickness.Right, (int)thickness.Bottom);
                }
            }
        }

        /// <summary>
        /// Sets the ascill number pad if required.
        /// </summary>
        /// <param name="entry">The entry.</param>
        private void SetAscillNumberPadIfRequired(TextEntry entry)
        {
            // The ASCII pad wins when both flags are set: it returns before the decimal pad is
            // checked, so digits only, without a decimal point.
            if (entry.IsAsciiNumericPad)
            {
                ShouldAcceptDecimalInTextEntry(false);
                return;
            }
            if (entry.NumberDecimalPad)
            {
                ShouldAcceptDecimalInTextEntry(true);
            }
        }

        /// <summary>
        /// Shoulds the accept decimal in text entry.
        /// </summary>
        /// <param name="DecimalAcceptanceFlag">if set to <c>true</c> [decimal acceptance flag].</param>
        private void ShouldAcceptDecimalInTextEntry(bool DecimalAcceptanceFlag)
        {
            Control.ImeOptions = ImeAction.Next;
            Control.InputType = InputTypes.NumberFlagDecimal;
            // The locale-taking DigitsKeyListener overload exists only from API 26, so older
            // devices fall back to the default-locale overload.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                // On API 26 and later the locale overload fixes the accepted digits and decimal
                // separator to English, so a comma-decimal locale still yields a period.
                Control.KeyListener = DigitsKeyListener.GetInstance(Java.Util.Locale.English, false, DecimalAcceptanceFlag);
            }
            else
            {
                Control.KeyListener = DigitsKeyListener.GetInstance(false, DecimalAcceptanceFlag);
            }
        }

        /// <summary>
        /// This method is called when a property on the underlying Xamarin.Forms element has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == nameof(TextEntry.IsEnabled))
            {
                // Only the Style's TextColor setter is read; if the style is null or has no such
                // setter the colour is Default and SetTextColor changes nothing.
                SetTextColor(GetTextColor((sender as TextEntry).DisableTextColor));
                return;
            }
            if (e.PropertyName == nameof(TextEntry.GetFocus))
            {
                if ((sender as TextEntry).GetFocus)
                {
                    (sender as TextEntry).Focus();
                }
            }

        }

        /// <summary>
        /// Sets the text color.
        /// </summary>
        /// <param name="tColor">The t color.</param>
        private void SetTextColor(Xamarin.Forms.Color tColor)
        {
            if (Control != null && tColor != Xamarin.Forms.Color.Default)
            {
                // The disabled colour is used only while the element is disabled; re-enabling
                // restores the element's own TextColor.
                Control.SetTextColor(Element.IsEnabled ? Element.TextColor.ToAndroid() : tColor.ToAndroid());
            }
        }

        /// <summary>
        /// Gets the text color.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <returns></returns>
        private Xamarin.Forms.Color GetTextColor(Style style)
        {
            // The first TextColor setter found is returned; later ones are ignored.
            if (!(style is null))
            {
                foreach (var setter in style.Setters)
                {
                    if (setter.Property.PropertyName == "TextColor")
                    {
                        return ((Xamarin.Forms.Color)(setter.Value));
                    }
                }
            }
            return Xamarin.Forms.Color.Default;
        }
    }
}
