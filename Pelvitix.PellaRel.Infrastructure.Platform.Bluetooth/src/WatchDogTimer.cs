/*
 * Runs a repeating watchdog on top of one-shot Android alarms. The interval constructor creates
 * the event subject, builds a broadcast PendingIntent for a private action and registers this
 * object as a receiver for that action. StartWatchDogTimer schedules an exact wake-up alarm one
 * interval ahead. When that alarm fires, OnReceive schedules the next one and then publishes a
 * WatchDogEvent on WatchDogEvents. StopWatchDogTimer cancels the pending alarm and unregisters the
 * receiver, which ends the cycle.
 */
using Android.Content;
using Android.OS;
using Android.App;
using System;
using Serilog;
using System.Reactive.Subjects;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid
{
    /// <summary>
    /// The attribute declares the class as an Android receiver, and instances built with an
    /// interval are also registered at runtime.
    /// </summary>
    [BroadcastReceiver]
    public class WatchDogTimer : BroadcastReceiver, IWatchDogTimer
    {
        #region Class variables

        /// <summary>
        /// Start and Stop share this field, so the alarm that gets cancelled is the same one that
        /// was scheduled.
        /// </summary>
        PendingIntent wakeUpPendingIntent = null;

        /// <summary>
        /// Minutes between alarms.
        /// </summary>
        int alarmManagertInterval;

        /// <summary>
        /// Only the interval constructor creates this subject, and subscribers get one event per
        /// fired alarm.
        /// </summary>
        Subject<WatchDogEvent> watchDogEvents;


        #endregion

        #region Constants

        /// <summary>
        /// This action string links the PendingIntent, the intent filter and the check in
        /// OnReceive, so all three must use the same value.
        /// </summary>
        private const string ALARM_WAKE_UP_DEVICE_ALARM = "com.pelvitix.crhf.mclh.ALARM_WAKE_UP_DEVICE_ALARM";
        /// <summary>
        /// Together with the intent, this code identifies the PendingIntent, so building another
        /// timer matches and updates the same one.
        /// </summary>
        private const int REQUEST_CODE_WATCHDOG_TIMER = 201;

        #endregion

        #region Properties

        private PendingIntent _wakeUpPendingIntent
        {
            get
            {
                return wakeUpPendingIntent;
            }
            set
            {
                wakeUpPendingIntent = value;
            }
        }

        /// <summary>
        /// To handle all Watch Dog timer events
        /// </summary>
        public Subject<WatchDogEvent> WatchDogEvents
        {
            get
            {
                return watchDogEvents;
            }
            set
            {
                watchDogEvents = value;
            }

        }

        private int _alarmManagertInterval
        {
            get
            {
                return alarmManagertInterval;
            }
            set
            {
                alarmManagertInterval = value;
            }
        }

        #endregion

        #region Logging

        /// <summary>
        /// Gets the v logger.
        /// </summary>
        /// <value>The v logger.</value>
        protected static Serilog.ILogger v_Logger
        {
            get
            {
                // Each access builds a new contextual logger from whatever Log.Logger holds at
                // that moment.
                return Log.Logger.ForContext(Constants.SourceContext, Constants.ApplicationLogName);
            }
        }
        #endregion
        /// <summary>
        /// This constructor leaves the subject, the interval and the pending intent unset, and only
        /// the interval constructor prepares them.
        /// </summary>
        public WatchDogTimer()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="alarmInterval">Alarm interval.Unit is Minutes</param>
        public WatchDogTimer(int alarmInterval)
        {
            // Any failure is logged and swallowed, so the instance can be left partly initialised.
            try
            {
                WatchDogEvents = new Subject<WatchDogEvent>();
                _alarmManagertInterval = alarmInterval;

                var intent = new Intent(ALARM_WAKE_UP_DEVICE_ALARM);
                // UpdateCurrent updates an existing matching PendingIntent instead of creating a
                // second one.
                _wakeUpPendingIntent = PendingIntent.GetBroadcast(Application.Context, REQUEST_CODE_WATCHDOG_TIMER, intent, PendingIntentFlags.UpdateCurrent);
                // The receiver is registered here so that it is live before StartWatchDogTimer
                // arms the first alarm.
                RegisterAlarmBroadCastReceiver();

                v_Logger?.Information("WatchDogTimer()::WatchDogTimer Instance is created | _alarmManagertInterval = {alarmInterval}", alarmInterval);
            }
            catch (Exception exp)
            {
                v_Logger?.Error(exp, "Startup::WatchDogTimer()::EXCEPTION: ");
            }
        }

        /// <summary>
        /// Start the WatchDogTimer
        /// </summary>
        public void StartWatchDogTimer()
        {
            try
            {
                v_Logger?.Information("StartWatchDogTimer()::Trying to start WatchDogTimer ");
                var alarmManager = (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
                // ElapsedRealtime counts milliseconds since boot, including sleep, so an interval
                // of 5 gives now + 300000. The product is computed as an int, so intervals above
                // 35791 minutes wrap.
                long timeIntervalForWakeup = SystemClock.ElapsedRealtime() + _alarmManagertInterval * 60 * 1000;//Converting minutes to millis sec
                // The alarm fires once, even in idle mode, so it must be re-armed after each
                // firing.
                alarmManager.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, timeIntervalForWakeup, _wakeUpPendingIntent);
            }
            catch (Exception ex)
            {
                v_Logger?.Error(ex, "StartWatchDogTimer():: Unable to start WatchDogTimer ");
            }
        }

        /// <summary>
        /// Stop the WatchDogTimer
        /// </summary>
        public void StopWatchDogTimer()
        {
            try
            {
                v_Logger?.Information("StartWatchDogTimer()::Trying to stop WatchDogTimer");
                var alarmManager = (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);

                // A null intent means the constructor failed, so there is no alarm to cancel.
                if (_wakeUpPendingIntent != null)
                {
                    alarmManager.Cancel(_wakeUpPendingIntent);
                }
                // Unregistering a receiver that is not registered throws, so a second Stop call
                // lands in the catch block and is logged as an error.
                Application.Context.UnregisterReceiver(this);
            }
            catch (Exception ex)
            {
                v_Logger?.Error(ex, "StopWatchDogTimer()::Unable to stop WatchDogTimer");
            }
        }

        /// <summary>
        /// Register a broadcast receiver to Get Alarm Broadcast event
        /// </summary>
        private void RegisterAlarmBroadCastReceiver()
        {
            IntentFilter intentFilter = new IntentFilter();
            intentFilter.AddAction(ALARM_WAKE_UP_DEVICE_ALARM);
            Application.Context.RegisterReceiver(this, intentFilter);
        }

        /// <summary>
        /// Invoked when the AlarmManager fires each Watch Dog time.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="intent">Intent.</param>
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                v_Logger?.Information("OnReceive()::Started with Intent Action: {Action}", intent?.Action);

                // Other actions are ignored. Re-arming before publishing keeps the alarm chain
                // going even if a subscriber throws from OnNext.
                if (intent?.Action == ALARM_WAKE_UP_DEVICE_ALARM)
                {
                    //Re-setting the alarm to receive further alarms
                    StartWatchDogTimer();

                    //Published the received Watch dog event
                    WatchDogEvents.OnNext(new WatchDogEvent { Action = ALARM_WAKE_UP_DEVICE_ALARM, EventTime = DateTime.Now });
                }
            }
            catch (Exception exception)
            {
                v_Logger?.Error(exception, "WatchDogExpired()::Eror occured while processing Watch dog alarm");
            }
        }

        /// <summary>
        /// Register a broadcast receiver to Get Alarm Broadcast event
        /// </summary>
        private void RegisterAlarmBroadCastReceiver(int intervalTime)
        {
            IntentFilter intentFilter = new IntentFilter();
            intentFilter.AddAction(ALARM_WAKE_UP_DEVICE_ALARM);
            Application.Context.RegisterReceiver(this, intentFilter);
        }

    }

    /// <summary>
    /// Watch dog event -  A Class to hold different each watch dog event with details.
    /// </summary>
    public class WatchDogEvent
    {
        #region Class variables

        /// <summary>
        /// Stays empty until the timer sets the action.
        /// </summary>
        string action = string.Empty;
        /// <summary>
        /// MinValue marks a time that was never set, and the timer fills it with local
        /// DateTime.Now.
        /// </summary>
        DateTime eventTime = DateTime.MinValue;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the action
        /// </summary>
        /// <value>The action</value>
        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
            }
        }

        /// <summary>
        /// Gets or sets the event time
        /// </summary>
        /// <value>The event time</value>
        public DateTime EventTime
        {
            get
            {
                return eventTime;
            }
            set
            {
                eventTime = value;
            }
        }

        #endregion
    }

}
