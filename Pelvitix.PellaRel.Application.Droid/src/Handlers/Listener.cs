using Android.Widget;
using AWebView = Android.Webkit.WebView;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Automation Listener.
    /// </summary>
    internal class Listener : Java.Lang.Object, NumberPicker.IOnValueChangeListener
    {
        /// <summary>
        /// Throws NotSupportedException.
        /// </summary>
        /// <param name="picker">NumberPicker.</param>
        /// <param name="oldVal">old value.</param>
        /// <param name="newVal">new value.</param>
        /// <exception cref="NotSupportedException">Operation is not supported.</exception>
        public void OnValueChange(NumberPicker? picker, int oldVal, int newVal)
        {
            // Any value change on a picker that uses this listener throws.
            throw new NotSupportedException();
        }
    }
}
