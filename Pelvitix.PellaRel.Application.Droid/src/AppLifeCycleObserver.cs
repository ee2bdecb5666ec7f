/*
 * Ties the app's lifecycle to the rest of the program. Construction registers Android receivers
 * for Bluetooth state, location mode and time changes. It also subscribes to their static events
 * and to the cross-platform connectivity event, and may create a partial wake lock. Each change is
 * then forwarded to the resolved IPlatformStateEvents as a PlatformEvents value. Going to the
 * background takes the wake lock; coming back releases it and replays push payloads queued
 * meanwhile. OnDestroy undoes every registration the constructor makes, so the two lists must stay
 * in step.
 */
using AndroidX.Core.App;
using AndroidX.Lifecycle;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Droid.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.Droid;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Essentials;
using PlatformServices = Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;
using Android.OS;
using ILogger = Serilog.ILogger;
using Log = Serilog.Log;
using ConnectivityChangedEventArgs = Xamarin.Essentials.ConnectivityChangedEventArgs;

namespace Pelvitix.PellaRel.Application.Droid
{
    using Android.Content;


    [ExcludeFromCodeCoverage]
    public class AppLifeCycleObserver : Java.Lang.Object, ILifecycleObserver
    {
        /// <summary>
        /// Built on each access from the current global Serilog logger, tagged with this class name
        /// as SourceContext.
        /// </summary>
        protected static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(AppLifeCycleObserver));
        /// <summary>
        /// Read only by CreateWakeLocks during construction; changing it afterwards neither creates
        /// nor removes the wake lock.
        /// </summary>
        public bool UseWakeLocks { get; set; } = true;
        private readonly BluetoothConnectivityChangeReceiver v_BluetoothConnectivityReceiver;
        private readonly GpsConnectivityChangeReceiver v_GpsConnectivityChangeReceiver;
        private readonly IPlatformService v_PlatformService;
        private readonly DateTimeChangeReceiver _dateTimeChangeReceiver;
        /// <summary>
        /// Stays null when wake locks are off or the power service is unavailable; acquire and
        /// release both check for that.
        /// </summary>
        private PowerManager.WakeLock partialWakeLock;

        public AppLifeCycleObserver()
        {
            v_PlatformService = ViewModelLocator.Resolve<IPlatformService>();
            v_BluetoothConnectivityReceiver = new BluetoothConnectivityChangeReceiver();
            v_GpsConnectivityChangeReceiver = new GpsConnectivityChangeReceiver();
            _dateTimeChangeReceiver = new DateTimeChangeReceiver();
            CreateWakeLocks();
            RegisterForConnectionChangeReceivers();
            RegisterForDateTimeChangeReceiver();
        }

        /// <summary>
        /// The wake lock is taken before the background event is handled, so the CPU can keep
        /// running while handlers work.
        /// </summary>
        [Lifecycle.Event.OnStop]
        [Java.Interop.Export]
        public void OnAppBackgrounded()
        {
            Logger.Information("Application will enter Background.");
            AquirePartialWakeLock();
            ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.BackgroundEntry);
            // Shared static state, set only after the background handlers have run.
            PushNotificationListenerService.CurrentState = CurrentAppState.Background;

        }

        [Lifecycle.Event.OnStart]
        [Java.Interop.Export]
        public void OnAppForegrounded()
        {
            Logger.Information("Application will enter Foreground.");
            var platformStateEvents = ViewModelLocator.Resolve<IPlatformStateEvents>();
            platformStateEvents.HandlePlatformEvents(PlatformEvents.ForegroundEntry);
            //Make sure we clear all heads up notifications for foregrounded apps
            NotificationManagerCompat.From(Android.App.Application.Context).CancelAll();
            PushNotificationListenerService.CurrentState = CurrentAppState.Foreground;
            if (PushNotificationListenerService.PendingPushPayload.Count > 0)
            {
                // ToList copies the queued payloads, so the handler keeps them after the shared
                // list is cleared below; two queued payloads become a new two-item list and the
                // shared list ends empty.
                platformStateEvents.VisiblePushNotifications = PushNotificationListenerService.PendingPushPayload.ToList();
                platformStateEvents.HandlePlatformEvents(PlatformEvents.PushNotification);
                PushNotificationListenerService.PendingPushPayload.Clear();
            }
            // Release comes last, after all foreground work; on the very first start, with no
            // earlier stop, nothing is held and this does nothing.
            ReleasePartialWakeLock();
        }

        /// <summary>
        /// Unregistering a receiver that was never registered throws on Android, so this relies on
        /// the constructor having finished its registrations.
        /// </summary>
        [Lifecycle.Event.OnDestroy]
        [Java.Interop.Export]
        public void OnDestroy()
        {
            UnRegisterForConnectionReceivers();
            UnRegisterDateTimeChangeReceiver();
        }

        private void UnRegisterForConnectionReceivers()
        {
            //Unregister receivers
            Android.App.Application.Context.UnregisterReceiver(v_BluetoothConnectivityReceiver);
            Android.App.Application.Context.UnregisterReceiver(v_GpsConnectivityChangeReceiver);
            v_PlatformService.UnRegisterEventHandlers();
            // The events are static, so without removal the handlers would outlive the observer;
            // static method groups compare equal, so this matches the earlier addition.
            GpsConnectivityChangeReceiver.GpsConnectivityChanged -= OnGpsConnectivityChanged;
            BluetoothConnectivityChangeReceiver.BluetoothConnectivityChanged -= OnBluetoothConnectivityChanged;
            ApplicationContainer.Resolve<ICrossPlatformService>().UnRegisterEventHandler<ConnectivityChangedEventArgs>(Connectivity_ConnectivityChanged);
        }

        private void RegisterForConnectionChangeReceivers()
        {
            // Register receivers
            Android.App.Application.Context.RegisterReceiver(v_BluetoothConnectivityReceiver, new IntentFilter("android.bluetooth.adapter.action.STATE_CHANGED"));
            // Each receiver gets only the intent action its filter names; the matching static
            // event is subscribed below.
            Android.App.Application.Context.RegisterReceiver(v_GpsConnectivityChangeReceiver, new IntentFilter("android.location.MODE_CHANGED"));
            v_PlatformService.RegisterEventHandlers();

            // Handle changed events
            GpsConnectivityChangeReceiver.GpsConnectivityChanged += OnGpsConnectivityChanged;
            BluetoothConnectivityChangeReceiver.BluetoothConnectivityChanged += OnBluetoothConnectivityChanged;
            // Network changes come through the cross-platform service rather than an Android
            // receiver, and are removed through it in UnRegisterForConnectionReceivers.
            ApplicationContainer.Resolve<ICrossPlatformService>().RegisterEventHandler<ConnectivityChangedEventArgs>(Connectivity_ConnectivityChanged);
        }

        /// <summary>
        /// This receiver registers for intent TIME_SET notifications to get the notification when the user updated time in devices.
        /// </summary>
        private void RegisterForDateTimeChangeReceiver()
        {
            // Only the time-set action is filtered; time zone changes use a separate action and
            // are not received here.
            Android.App.Application.Context.RegisterReceiver(_dateTimeChangeReceiver, new IntentFilter(Intent.ActionTimeChanged));
        }

        /// <summary>
        /// Unregister notifications of time change intent.
        /// </summary>
        private void UnRegisterDateTimeChangeReceiver()
        {
            Android.App.Application.Context.UnregisterReceiver(_dateTimeChangeReceiver);
        }

        /// <summary>
        /// These static handlers resolve IPlatformStateEvents on every call and ignore their
        /// arguments, forwarding only the kind of change.
        /// </summary>
        private static void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs connectivityChangedEventArgs)
        {
            ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.NetworkChange);
        }

        private static void OnBluetoothConnectivityChanged(object sender, Infrastructure.Platform.PlatformServices.ConnectivityChangedEventArgs e)
        {
            ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.BluetoothChange);
        }

        private static void OnGpsConnectivityChanged(object sender, Infrastructure.Platform.PlatformServices.ConnectivityChangedEventArgs e)
        {
            ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.GPSStatusChange);
        }


        /// <summary>
        /// A partial wake lock keeps the CPU on while the screen may turn off; it is only created
        /// here and first acquired on background entry.
        /// </summary>
        private void CreateWakeLocks()
        {
            if (UseWakeLocks)
            {
                var power = (PowerManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.PowerService);
                partialWakeLock = power?.NewWakeLock(WakeLockFlags.Partial, "Pelvitix.Torch.Android.PelvitixApplication");
            }
        }

        /// <summary>
        /// Acquired without a timeout, so it stays held until ReleasePartialWakeLock runs on a
        /// later foreground entry.
        /// </summary>
        private void AquirePartialWakeLock()
        {
            if (partialWakeLock != null)
            {
                Logger.Information("Partial wake lock Acquire");
                partialWakeLock.Acquire();
            }
        }

        private void ReleasePartialWakeLock()
        {
            // Releasing a lock that isn't held throws on Android, so IsHeld guards starts that had
            // no background entry before them.
            if (partialWakeLock != null && partialWakeLock.IsHeld)
            {
                Logger.Information("Partial wake lock released");
                partialWakeLock.Release();
            }
        }
    }
}
