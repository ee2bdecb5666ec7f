/*
 * Registers the device for push notifications through Firebase Cloud Messaging on a background
 * thread. It fetches the FCM token, stores it on MainActivity, subscribes to the "global" topic
 * and reports the token to PushService. If the given cancellation token is already cancelled once
 * the token has arrived, or any step throws, PushService receives a null token with the exception
 * instead. The caller is not blocked and learns the outcome only through PushService.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Gms.Extensions;
using Firebase.Messaging;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;

namespace Pelvitix.PellaRel.Application.Droid.Services
{
    public static class PushNotificationTopicSubscriptionHelper
    {
        const string FirebaseTopic = "global";

        /// <summary>
        /// Each access builds a new logger tagged with the PushNotificationRegisterHelper source
        /// context.
        /// </summary>
        internal static Serilog.ILogger v_Logger
        {
            get
            {
                return Serilog.Log.Logger.ForContext("SourceContext", "PushNotificationRegisterHelper");
            }
        }

        /// <summary>
        /// Register for Push Notification from device
        /// </summary>
        /// <param name="cancellationToken">Token to Cancel Registration for Push Notification if takes more than expected time</param>
        public static void RegisterForPushNotificationFromTopic(CancellationToken? cancellationToken)
        {
            Task.Run(() =>
            {
                try
                {
                    // Result blocks this worker thread until Firebase returns the token, and a
                    // failed fetch surfaces as an AggregateException that the catch below handles.
                    MainActivity.CurrentFirebaseToken = Task.Run(() => GetToken())?.Result?.ToString();
                    v_Logger.Debug("Registering device with push provider (FCM)");

                    v_Logger.Information("Push Token: {PushToken}", MainActivity.CurrentFirebaseToken);

                    // Cancellation is checked once, after the token fetch, and a cancelled token
                    // becomes a TimeoutException so it takes the error path.
                    if (cancellationToken.HasValue)
                    {
                        if (cancellationToken.Value.IsCancellationRequested)
                        {
                            throw new TimeoutException();
                        }

                    }
                    // The subscription call is not awaited, so the token is reported to
                    // PushService without waiting for the topic subscription to complete.
                    FirebaseMessaging.Instance.SubscribeToTopic(FirebaseTopic);
                    PushService.SetRegisterForRemoteNotificationsResult(MainActivity.CurrentFirebaseToken, null);
                }
                catch (Exception ex) //push notification not registered.
                {
                    v_Logger.LogVTError(ex, "Push notification registration error caught:");
                    PushService.SetRegisterForRemoteNotificationsResult(null, ex);
                }
            });
        }

        private async static Task<Java.Lang.Object> GetToken()
        {
            // The Android.Gms.Extensions import is what makes the Java task returned by GetToken
            // awaitable here.
            return await FirebaseMessaging.Instance.GetToken();
        }
    }
}
