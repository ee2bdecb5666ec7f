/*
 * Starts the app's foreground service, binds to it, and keeps the bound service in static state
 * for the process. StartService starts and binds once under a lock. When the connection reports
 * the service, ServiceConnection_OnServiceAvailable stores it, completes any pending
 * GetServiceAsync wait, and raises ServiceAvailable. isServiceRunning checks the system by the
 * stored service's type name, and clears the started flag when that check fails so the next
 * StartService can try again.
 */
using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.SystemInfo;
using Android.App;
using Android.Content;
using static Android.App.Application;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    public static class ApplicationForegrounServiceProvider
    {
        private static readonly object ServiceLocker = new object();
        private static readonly object StartLocker = new object();

        /// <summary>
        /// Set after start and bind succeed. It blocks a second start until an exception or a
        /// failed running check clears it.
        /// </summary>
        private static bool serviceStarted;

        public static event EventHandler ServiceAvailable;

        private static ApplicationForegroundService Service { get; set; }

        private static ApplicationForegroundServiceConnection Connection { get; set; }

        /// <summary>
        /// The pending GetServiceAsync wait, completed with the bound service or faulted with a
        /// start exception.
        /// </summary>
        private static TaskCompletionSource<Service> taskCompletionSource { get; set; }

        public static void StartService()
        {
            lock (StartLocker)
            {
                if (serviceStarted)
                {
                    Serilog.Log.Logger.Information("Service has started earlier, returning");
                    return;
                }

                ApplicationForegroundService.LoadForegroundNotificationContent();

                var serviceAction = new Intent("com.pelvitix.PellaRelForegroundService");
                serviceAction.SetPackage(global::Android.App.Application.Context.PackageName);

                var intent = new Intent(global::Android.App.Application.Context, typeof(ApplicationForegroundService));
                try
                {
                    // API 26 and later use StartForegroundService; older versions use
                    // StartService.
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
                    {
                        global::Android.App.Application.Context.StartForegroundService(intent);
                    }
                    else
                    {
                        global::Android.App.Application.Context.StartService(intent);
                    }

                    Connection = new ApplicationForegroundServiceConnection();
                    Connection.OnServiceAvailable += ServiceConnection_OnServiceAvailable;

                    // Binds with AutoCreate. The connection's callback later supplies the binder,
                    // and through it the service instance.
                    global::Android.App.Application.Context.BindService(intent, Connection, Bind.AutoCreate);
                    serviceStarted = true;
                }
                catch (Exception ex)
                {
                    Serilog.Log.Logger.Error("Exception in starting the Foreround service with message {0} ", ex.Message);
                    serviceStarted = false;
                    // A failed start faults any pending GetServiceAsync wait instead of leaving it
                    // open.
                    taskCompletionSource?.TrySetException(ex);
                }
            }
        }

        public static void StopCurrentForegroundService()
        {
            GetService()?.StopCurrentService();
        }

        public static ApplicationForegroundService GetService()
        {
            return Service;
        }

        public static async Task<Service> GetServiceAsync()
        {
            // When the running check passes, the stored field is returned as is. In the second
            // check Service is null, so null is returned.
            if (Service != null && isServiceRunning())
            {
                return Service;
            }
            if (Service == null && isServiceRunning())
            {
                return Service;
            }

            // A new wait is created only when none exists or the previous one finished, so
            // concurrent callers share one wait. Service is cleared so the connection callback
            // stores the newly bound instance.
            if (taskCompletionSource == null || taskCompletionSource.Task.IsCompleted)
            {
                taskCompletionSource = new TaskCompletionSource<Service>();
                Service = default(ApplicationForegroundService);
                StartService();
            }

            // Rethrows the start exception if StartService faulted the wait.
            await taskCompletionSource.Task;

            return Service;
        }

        private static void ServiceConnection_OnServiceAvailable(object sender, EventArgs e)
        {
            lock (ServiceLocker)
            {
                // Keeps the first stored service; the binder is read only while the field is null.
                if (Service == null)
                {
                    Service = Connection?.Binder?.GetService();
                }

                taskCompletionSource?.TrySetResult(Service);
            }

            // Raised outside the lock with a null sender.
            ServiceAvailable?.Invoke(null, e);
        }

        public static bool isServiceRunning()
        {
            if (SystemServiceUtil.isServiceRunning(Service?.GetType().Name))
            {
                return true;
            }

            // Clearing the flag lets the next StartService attempt a fresh start.
            serviceStarted = false;
            return false;
        }
    }
}
