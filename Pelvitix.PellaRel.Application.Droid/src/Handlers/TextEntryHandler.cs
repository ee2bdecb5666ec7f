/*
 * Android handler for TextEntry built on the stock Entry handler. Its mapper extends the Entry
 * mapper with GetFocus and Padding. ConnectHandler replaces the background with a transparent
 * drawable, applies padding, and can switch the field to English-locale digit input with or
 * without a decimal separator.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text.Method;
using AndroidX.AppCompat.Widget;
using Pelvitix.PellaRel.Application.Core.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Handlers;
using Color = Android.Graphics.Color;
using EditText = AndroidX.AppCompat.Widget.AppCompatEditText;
namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    public class TextEntryHandler : EntryHandler
    {
        /// <summary>
        /// Null when the virtual view is not a TextEntry, which the callers below handle with
        /// null-conditional access.
        /// </summary>
        private TextEntry? textEntry => VirtualView as TextEntry;
        private EditText? Control => PlatformView;

        // Define a custom mapper that includes the base EntryHandler mapper and any additional properties.
        private static readonly PropertyMapper<TextEntry, EntryHandler> TextEntryMapper = new(EntryHandler.Mapper)
        {
            // Add custom property mappers here.
            [nameof(TextEntry.GetFocus)] = MapGetFocus,
            [nameof(Microsoft.Maui.Controls.View.Padding)] = MapPadding
        };

        public TextEntryHandler() : base(TextEntryMapper)
        {
        }

        private static void MapGetFocus(EntryHandler handler, TextEntry entry)
        {
            // Check if the PlatformView is not null before trying to request focus.
            if (handler.PlatformView == null)
                return;

            // Focus is only requested when GetFocus is true; mapping false does not clear focus.
            if (entry.GetFocus)
                entry.Focus();
        }

        private static void MapPadding(EntryHandler handler, TextEntry entry)
        {
            // Check if the PlatformView is not null before trying to set padding.
            if (handler.PlatformView == null)
                return;

            var padding =  entry?.Padding ?? new Thickness(top:0, bottom:0, left: 0, right:0);
            // Padding is applied only if some side is non-zero after truncation to int.
            // Thickness(0.5) truncates to all zeros and leaves native padding untouched, and a
            // later change back to zero does not clear earlier padding. Values go to SetPadding as
            // raw pixels with no density conversion.
            if ((int)padding.Left != 0 || (int)padding.Right != 0 || (int)padding.Top != 0 || (int)padding.Bottom != 0)
            {
                handler?.PlatformView?.SetPadding((int)padding.Left, (int)padding.Top, (int)padding.Right, (int)padding.Bottom);
            }
        }

        protected override void ConnectHandler(EditText platformView)
        {
            base.ConnectHandler(platformView);
            if (platformView != null)
            {
                SetAscillNumberPadIfRequired(textEntry);
                var gradientDrawable = new GradientDrawable();
                gradientDrawable.SetColor((int)Color.Transparent);
                platformView.SetBackground(gradientDrawable);

                // Uses the same truncation rule as MapPadding so connect-time and mapped padding
                // agree.
                var padding2 = textEntry?.Padding ?? new Thickness(top: 0, bottom: 0, left: 0, right: 0);
                if ((int)padding2.Left != 0 || (int)padding2.Right != 0 || (int)padding2.Top != 0 || (int)padding2.Bottom != 0)
                {
                    platformView.SetPadding((int)padding2.Left, (int)padding2.Top, (int)padding2.Right, (int)padding2.Bottom);
                }
            }
        }

        private void SetAscillNumberPadIfRequired(TextEntry? entry)
        {
            // When both flags are set, IsAsciiNumericPad wins and decimals are refused.
            if (entry?.IsAsciiNumericPad == true)
            {
                ShouldAcceptDecimalInTextEntry(false);
            }
            else if (entry?.NumberDecimalPad == true)
            {
                ShouldAcceptDecimalInTextEntry(true);
            }
        }

        private void ShouldAcceptDecimalInTextEntry(bool DecimalAcceptanceFlag)
        {
            // Sets the IME action to Next, reloads the current text, and switches to numeric
            // decimal input. The DigitsKeyListener uses the English locale, so the separator is
            // '.' whatever the device locale, and the false sign argument blocks a minus sign.
            Control.ImeOptions = Android.Views.InputMethods.ImeAction.Next;
            Control.Text = textEntry?.Text;
            Control.InputType = Android.Text.InputTypes.NumberFlagDecimal;
            Control.KeyListener = DigitsKeyListener.GetInstance(Java.Util.Locale.English, false, DecimalAcceptanceFlag);
        }
    }
}
