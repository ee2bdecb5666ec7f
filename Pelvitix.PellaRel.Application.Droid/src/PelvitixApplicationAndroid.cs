/*
 * The Android application object. It keeps a static reference to the first created instance and
 * per-launch push flags. It hooks unhandled exceptions so they are logged as fatal before the
 * crash proceeds. InitializeApp is the shared startup path: under a lock it initializes Firebase
 * and the main activity, then runs PlatformLifecycle, which calls
 * StartApplicationForegroundService and RegisterBluetoothServices, and finally starts quick
 * loading on a worker thread. The foreground service start and the Bluetooth registration both
 * check for an existing instance first, so repeated startup passes reuse what is already there.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Runtime;

using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Droid.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using Serilog.Debugging;
using Firebase;
using System.Text;

namespace Pelvitix.PellaRel.Application.Droid
{
    [global::Android.App.Application(AllowBackup = false, Debuggable = false)]
    public class PelvitixApplicationAndroid : global::Android.App.Application
    {
        /// <summary>
        /// Serializes InitializeApp so that concurrent callers run the startup steps one after
        /// another.
        /// </summary>
        private static readonly object InitializeLock = new object();

        /// <summary>
        /// The constructor sets this only once, to the first instance; later instances leave it
        /// unchanged.
        /// </summary>
        public static PelvitixApplicationAndroid Instance { get; set; }
        public bool ShowPushNotification { get; set; }
        /// <summary>
        /// Read and written through PushRegsiteredThisLaunchHelper. It is an instance property, so
        /// a new application object starts with false.
        /// </summary>
        public bool PushRegisteredThisLaunch { get; set; }

        /// <summary>
        /// JNI constructor used when Android creates the application object.
        /// </summary>
        public PelvitixApplicationAndroid(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // Subscribed after base.OnCreate, so unhandled exceptions reported by the Android
            // runtime reach UnhandledExceptionHandler.
            AndroidEnvironment.UnhandledExceptionRaiser += UnhandledExceptionHandler;
        }

        /// <summary>
        /// StartApplicationForegroundService Method Start ApplicationForegroundService 
        /// </summary>
        public static void StartApplicationForegroundService()
        {
            var service = ApplicationForegrounServiceProvider.GetService();
            // Starts the service when none is stored or the running check fails. In either branch,
            // the resolved IApplicationService is handed to the service.
            if (service == null || !ApplicationForegrounServiceProvider.isServiceRunning())
            {
                Log.Logger.Information("Foreground service is initializing");
                // The handler is attached before StartService, so the service receives the
                // application service once binding completes. Each pass through this branch adds
                // another handler.
                ApplicationForegrounServiceProvider.ServiceAvailable += (sender, e) =>
                {
                    ApplicationForegroundService serv = ApplicationForegrounServiceProvider.GetService();
                    if (serv != null)
                    {
                        serv.PellaRelApplicationService = ApplicationContainer.Resolve<IApplicationService>();
                    }
                };
                
                // StartService itself returns early when its started flag is already set.
                ApplicationForegrounServiceProvider.StartService();
            }
            else
            {
                Log.Logger.Information("Foreground service is already started and running");
                // The running service gets the application service again, replacing what it held.
                var serv = ApplicationForegrounServiceProvider.GetService();
                if (serv != null)
                {
                    serv.PellaRelApplicationService = ApplicationContainer.Resolve<IApplicationService>();
                }
            }
        }

        /// <summary>
        /// Registers the Android scanner and Bluetooth manager as singletons only when the
        /// container has none, so an existing registration is kept. The new manager is built around
        /// the scanner that was resolved or created just above.
        /// </summary>
        public static void RegisterBluetoothServices()
        {
            var scanner = ApplicationContainer.Resolve<IScanner>();

            if (scanner == null)
            {
                scanner = new AndroidScanner();
                // The factory returns the same captured instance, so every later Resolve gets this
                // scanner.
                ApplicationContainer.RegisterTypeAsSingleInstance(() => scanner, typeof(IScanner));
            }

            var androidBluetooth = ApplicationContainer.Resolve<IBluetoothManager>();

            if (androidBluetooth == null)
            {
                androidBluetooth = new AndroidBluetoothManager(scanner);
                ApplicationContainer.RegisterTypeAsSingleInstance(() => androidBluetooth, typeof(IBluetoothManager));
            }
        }

        /// <summary>
        /// Logs the crash at Fatal level; if logging itself throws, the logger's own failure goes
        /// to Serilog's SelfLog instead. Handled is then set to false, so the exception still
        /// terminates the app.
        /// </summary>
        void UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
        {
            try
            {
                //Write the error to our logfile at the Fatal level so it shows up on AppCenter 
                Log.Logger.Fatal(e.Exception, "Fatal Crash");
            }
            catch (Exception ex) //If our logger throws an exception we need to write to the debug logger so atleast the error shows up somewhere
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Error writing crash to log: ").Append(ex.GetType()).Append("\n").Append(ex.Message).Append("\n").Append(ex.StackTrace);
                SelfLog.WriteLine(sb.ToString());
            }
            //Make sure our crash gets reported to AppCenter as this throw will cause the app to crash immediately
            e.Handled = false;
        }

        /// <summary>
        /// InitializeApp Medthod Used for initializing Xamarin Forms, Firebase App and Various Platform Services.
        /// Called from both application and ForegroundService.
        /// </summary>
        /// <param name="isIntializedFromForeGroundService"></param>
        public static void InitializeApp(bool isIntializedFromForeGroundService = false)
        {
            lock (InitializeLock)
            {
                // Instance may be null here, in which case a null context is passed.
                FirebaseApp.InitializeApp(Instance?.ApplicationContext);
                MainActivity.InitializeApp();

                var p = new PlatformLifecycle();
                p.InitializePlatformServices();

                var appService = ApplicationContainer.Resolve<IApplicationService>();

                // Quick loading is not awaited. The lock covers only the synchronous setup and is
                // released before loading completes, so a second call can start another loading
                // run.
                Task.Run(() =>
                {
                    appService.PerformQuickLoadingProcess(true);
                    if (isIntializedFromForeGroundService)
                    {
                        Log.Logger.Information("App initialized from the foregroundService");
                    }
                });
            }
        }
    }
}
