/*
 * Handles the system locale-changed broadcast by setting a persisted preference flag and logging
 * the event; it does not reload or restart anything itself, and it ignores the intent's contents.
 */
using Android.App;
using Android.Content;
using Pelvitix.PellaRel.Infrastructure.Logging;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService.Android;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    /// <summary>
    /// Change in locale/language
    /// </summary>
    [ExcludeFromCodeCoverage]
    [BroadcastReceiver(Enabled = true, Exported = true, Permission = "android.permission.LOCALE_CHANGED")]
    [IntentFilter(new string[] { Android.Content.Intent.ActionLocaleChanged }, Categories = new string[] { Android.Content.Intent.ActionLocaleChanged })]
    public class LocaleChangeListener : BroadcastReceiver
    {
        /// <summary>
        /// Logger for this receiver.
        /// </summary>
        protected static ILogger v_Logger => Log.Logger.ForContext("SourceContext", "LocaleChangeListener");

        /// <summary>
        /// On locale change event.
        /// </summary>
        /// <param name="context">context.</param>
        /// <param name="intent">intent.</param>
        public override void OnReceive(Context context, Intent intent)
        {
            // Preferences persist across process restarts, so the flag outlives this receiver; it
            // is set to true on every broadcast and never cleared here.
            Microsoft.Maui.Storage.Preferences.Set("APP_RESTART_NEEDED", true);
            // The entry is tagged with SourceContext "LocaleChangeListener" by the logger property
            // above.
            v_Logger.Information("Locale Changed.");
        }
    }
}
