using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Runtime;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    /// <summary>
    /// Package updated listner
    /// </summary>
    [ExcludeFromCodeCoverage]
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(["android.intent.action.MY_PACKAGE_REPLACED"], Categories = ["android.intent.action.MY_PACKAGE_REPLACED"])]
    public class PackageUpdatedListner : BroadcastReceiver
    {
        /// <summary>
        /// on recieve of app updation
        /// </summary>
        /// <param name="context"></param>
        /// <param name="intent"></param>
        public override void OnReceive(Context? context, Intent? intent)
        {
            // The filter declares this action, but the check also rejects null or different
            // intents delivered directly. Reinitialization happens only when the app's own package
            // was replaced.
            if ((intent is not null) && (Intent.ActionMyPackageReplaced == intent.Action))
            {
                //// when the app updated, then reload the app
                PelvitixApplicationAndroid.InitializeApp(true);
            }
        }
    }
}
