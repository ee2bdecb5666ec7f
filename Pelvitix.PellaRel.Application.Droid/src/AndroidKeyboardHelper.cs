/*
 * Hides the soft keyboard through the system input method manager for the main activity, then
 * clears focus from the window's root view. Nothing happens when the activity or the manager is
 * unavailable.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using Xamarin.Forms.Platform.Android;


namespace Pelvitix.PellaRel.Application.Droid
{
    public class AndroidKeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard()
        {
            Activity activity = MainActivity.Instance;
            InputMethodManager inputMethodManager = activity?.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (activity != null && inputMethodManager != null)
            {
                // The token is null when no view has focus. Clearing the DecorView focus afterward
                // leaves no input view focused.
                IBinder windowToken = activity.CurrentFocus?.WindowToken;

                inputMethodManager.HideSoftInputFromWindow(windowToken, HideSoftInputFlags.None);
                activity.Window?.DecorView.ClearFocus();
            }
        }
    }
}
