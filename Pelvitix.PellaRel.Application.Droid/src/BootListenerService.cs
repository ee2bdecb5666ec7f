/*
 * Receives the boot-completed broadcast and starts the app in the background without a user
 * launch. It initializes Firebase and the main activity, starts platform services (the foreground
 * service and Bluetooth registration), and runs the application service's quick loading on a
 * worker thread. It then records a launch analytics event tagged as coming from the boot listener.
 */
using Android.App;
using Android.Content;
using Pelvitix.PellaRel.Infrastructure.Common;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Firebase;
using System.Diagnostics.CodeAnalysis;


namespace Pelvitix.PellaRel.Application.Droid
{
    [ExcludeFromCodeCoverage]
    [BroadcastReceiver(Enabled = true, Exported = true, Permission = "android.permission.RECEIVE_BOOT_COMPLETED")]
    [IntentFilter(new string[] { "android.intent.action.BOOT_COMPLETED" }, Categories = new[] { Intent.CategoryDefault })]
    public class BootListenerService : BroadcastReceiver
    {
        // Held for the whole of OnReceive, so calls on this receiver instance run one at a time.
        readonly object v_ReceiverLock = new object();

        public override void OnReceive(Context context, Intent intent)
        {
            lock (v_ReceiverLock)
            {
                // This is to obtain the release build crash because of null intent. This may be the exception scenario when device gets powered off.
                // If intent is not available, ignoring the whole process.
                if (intent != null && intent.Action == "android.intent.action.BOOT_COMPLETED")
                {
                    // Same startup order as PelvitixApplicationAndroid.InitializeApp: Firebase,
                    // main activity setup, platform lifecycle, then quick loading.
                    FirebaseApp.InitializeApp(context);
                    MainActivity.InitializeApp();

                    var p = new PlatformLifecycle();
                    p.InitializePlatformServices();

                    var appService = ApplicationContainer.Resolve<IApplicationService>();

                    // Quick loading is not awaited, so OnReceive returns and the lock is released
                    // before loading finishes.
                    Task.Run(() => appService.PerformQuickLoadingProcess(true));

                    PellaRelAnalytics.TrackEvent("Launch", new Dictionary<string, string>
                                {
                                    { "LaunchOptions", "BootListener" }
                                });
                }
            }
        }
    }
}
