using Android.Webkit;
using Java.Lang;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Defines the <see cref="JavascriptResult" />.
    /// </summary>
    public class JavascriptResult : Java.Lang.Object, IValueCallback
    {
        /// <summary>
        /// The Result.
        /// </summary>
        public double Result;

        /// <summary>
        /// The OnReceiveValue.
        /// </summary>
        /// <param name="value">The value<see cref="Java.Lang.Object"/>.</param>
        public void OnReceiveValue(Java.Lang.Object? value)
        {
            // Non-string or unparseable values keep the previous Result, which starts at 0.
            if (value is Java.Lang.String stringValue &&
                double.TryParse(stringValue.ToString(), out var doubleValue))
            {
                Result = doubleValue;
            }
        }
    }
}
