using AndroidX.Activity;

namespace Pelvitix.PellaRel.Application.Droid
{
    /// <summary>
    /// For custom implementation of the back button in android.
    /// Need to create additional callback to replace the on back pressed event, like onbackpressedcallback.
    /// </summary>
    public class BackPressedInvokerCallback : OnBackPressedCallback
    {
        /// <summary>
        /// Passing true enables the callback from construction, so it intercepts back presses as
        /// soon as it is registered.
        /// </summary>
        public BackPressedInvokerCallback() : base(true)
        {
            //// default constructor
        }

        /// <summary>
        ///  Custom back button press event implementation
        /// </summary>
        public override void HandleOnBackPressed()
        {
            // All back handling goes through MainActivity.BackPressed.
            MainActivity.BackPressed();
        }
    }
}
