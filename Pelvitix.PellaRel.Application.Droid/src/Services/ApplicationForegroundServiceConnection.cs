/*
 * Service connection that keeps the binder from a bind call and signals when the connection is
 * made. ApplicationForegrounServiceProvider reads the service from Binder in its
 * OnServiceAvailable handler.
 */
using Android.App;
using Android.Content;
using Android.OS;

using Java.Lang;

using Serilog;

using System;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    public class ApplicationForegroundServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public event EventHandler OnServiceAvailable;

        public ApplicationForegroundServiceBinder Binder { get; private set; }
        protected ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(ApplicationForegroundServiceConnection));

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // A binder of another type leaves Binder unchanged, but OnServiceAvailable is still
            // raised.
            if (service is ApplicationForegroundServiceBinder newBinder)
            {
                Binder = newBinder;
            }

            OnServiceAvailable?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// A disconnection is only logged; Binder keeps its last value.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
            Logger.Information("Scanner Connection OnServiceDisconnected {Name}", name);
        }
    }
}
