/*
 * Uploads stored Bluetooth events to App Center as one session: a startSession log first, then
 * batches of 50 events until the table is empty. PostBluetoothAnalyticsData starts the chain. A
 * Started status rejects overlapping calls. Device information is read on the main thread, and
 * posting then continues on a thread-pool task. Each successful response triggers the next step
 * from inside its callback, so header, batches and final result run strictly in sequence. One
 * retry counter is shared by all of these requests and reset after each success. The final result
 * either deletes the rows in transit or unflags them for a later run.
 */
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Constants;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;
using System;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Common;
using System.Globalization;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services
{
    public class PostAnalyticsOperation : IPostAnalyticsOperation
    {
        private readonly INetworkService v_NetworkService;
        private readonly string AppCenterURL = PellaRelEnvironmentConfig.Current.AppCenterBaseUrl;
        private readonly string AppCenterURI = "logs?api-version=1.0.0";
        private readonly string GZIP = "gzip";
        /// <summary>
        /// Rows taken from the table per request; each becomes one event log in the same body.
        /// </summary>
        private readonly int LogBatchCount = 50;
        private readonly IBluetoothAnalyticsDataServices v_BluetoothAnalyticsDataServices;
        /// <summary>
        /// Shared state for the whole upload chain: Started while a session is in progress, then
        /// Success or Failed at the end.
        /// </summary>
        internal PostAnalyticsDataStatus v_PostStatus;
        /// <summary>
        /// Device details captured for the current session and reused in every log; cleared when
        /// the session ends.
        /// </summary>
        private AppCenterDevice v_Device = null;
        /// <summary>
        /// Attempts made for the current request. It is raised before each send and reset to 0
        /// after each success. A send that fails while the count is below 3 is repeated, which
        /// gives at most three attempts per request.
        /// </summary>
        internal int v_RetryCount = 0;

        protected static ILogger v_Logger => Log.Logger.ForContext("SourceContext", "BluetoothAnalytics");

        public PostAnalyticsOperation(INetworkService networkService = null, IBluetoothAnalyticsDataServices bluetoothAnalyticsDataService = null)
        {
            v_NetworkService = networkService ?? ApplicationContainer.Resolve<INetworkService>();
            v_BluetoothAnalyticsDataServices = bluetoothAnalyticsDataService ?? ApplicationContainer.Resolve<IBluetoothAnalyticsDataServices>();
        }

        /// <summary>
        /// The session-opening log carries the session id and device, with no event name, id or
        /// properties.
        /// </summary>
        internal AllLogs CreateStartSession(Guid sid, AppCenterDevice device)
        {
            return new AllLogs(new AppCenterLog(device)
            {
                Type = "startSession",
                Timestamp = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture),
                Sid = sid.ToString(),
                Services = null,
                Name = null,
                Id = null,
                TypedProperties = null
            });
        }

        /// <summary>
        /// Turns a stored event into string-typed name and value pairs. Booleans are written as
        /// lowercase "true" or "false". DataSize is left out when it is 0. The idle,
        /// battery-optimization and two location flags are added only on iOS. TrackEvent in the
        /// data service also uses this list.
        /// </summary>
        public Property[] GetTypedProperties(BluetoothAnalyticsData log)
        {
            List<Property> arrayOfProperties = new List<Property>();
            Property p = new Property("string", "EventType", log.EventType);
            arrayOfProperties.Add(p);
            p = new Property("string", "EventTime", log.EventTime.ToString(CultureInfo.InvariantCulture));
            arrayOfProperties.Add(p);
            p = new Property("string", "MobileAppID", log.MobileAppID.ToString());
            arrayOfProperties.Add(p);
            p = new Property("string", "RSSI", log.RSSI.ToString());
            arrayOfProperties.Add(p);
            p = new Property("string", "AppInForeground", (log.AppInForeground) ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
            arrayOfProperties.Add(p);
            if (log.DataSize != 0)
            {
                p = new Property("string", "DataSize", log.DataSize.ToString());
                arrayOfProperties.Add(p);
            }
            p = new Property("string", "IsPowerSaveMode", (log.IsPowerSaveMode) ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
            arrayOfProperties.Add(p);
            if (ApplicationContainer.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.iOS)
            {
                p = new Property("string", "IsIdleMode", (log.IsIdleMode) ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                arrayOfProperties.Add(p);
                p = new Property("string", "IsIgnoreBatteryOptimization", (log.IsIgnoreBatteryOptimization) ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                arrayOfProperties.Add(p);
                p = new Property("string", "IsLocationPermissionGranted", (log.IsLocationPermissionGranted) ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                arrayOfProperties.Add(p);
                p = new Property("string", "IsGlobalLocationGranted", (log.IsGlobalLocationGranted) ? bool.TrueString.ToLower() : bool.FalseString.ToLower());
                arrayOfProperties.Add(p);
            }
            p = new Property("string", "BatteryPercentage", log.BatteryPercentage.ToString());
            arrayOfProperties.Add(p);
            p = new Property("string", "BatteryState", log.BatteryState);
            arrayOfProperties.Add(p);
            p = new Property("string", "BatteryPowerSource", log.BatteryPowerSource);
            arrayOfProperties.Add(p);

            return arrayOfProperties.ToArray();
        }

        /// <summary>
        /// Each event log gets a fresh id and the time it is posted, not the time it was recorded;
        /// that time travels in the EventTime property.
        /// </summary>
        internal AppCenterLog CreateEventLog(Guid sid, AppCenterDevice device, BluetoothAnalyticsData log)
        {
            return new AppCenterLog(device)
            {
                Type = "event",
                Timestamp = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture),
                Sid = sid.ToString(),
                Services = null,
                Name = "BluetoothEvent",
                Id = Guid.NewGuid().ToString(),
                TypedProperties = GetTypedProperties(log)
            };
        }

        /// <summary>
        /// Guards against overlapping uploads, then begins the session. A call that arrives while
        /// Started is only logged and reported.
        /// </summary>
        internal void GetAppCenterDeviceInfoAndPostHeader()
        {
            if (v_PostStatus == PostAnalyticsDataStatus.Started)
            {
                LogConcurrentCalls();
            }
            else
            {
                // Status is set before the asynchronous work is queued, so a second call arriving
                // meanwhile is rejected.
                v_PostStatus = PostAnalyticsDataStatus.Started;
                // Device information is read on the main thread, and posting then leaves it for a
                // thread-pool task so network work does not run there.
                ApplicationContainer.Resolve<ICrossPlatformService>().InvokeOnMainThread(() =>
                {

                    AppCenterDevice device = ApplicationContainer.Resolve<IAppCenterDeviceInfo>().GetAppCenterDeviceInfo();

                    v_Device = device;
                    Task.Run(() =>
                    {
                        // A new session id per upload run ties the startSession log to every batch
                        // posted in that run.
                        Guid sid = Guid.NewGuid();
                        PostHeader(sid);
                    });
                });
            }
        }

        /// <summary>
        /// A system-type access record with fresh random ids and empty strings, used for these
        /// anonymous requests.
        /// </summary>
        internal ProviderAccessInfo GenerateProviderAccessInfoFromDetails()
        {
            return new ProviderAccessInfo(Guid.NewGuid(), Guid.NewGuid(), string.Empty, (int)ProviderAccessType.System, string.Empty, false);
        }

        /// <summary>
        /// Every request carries the install id, the app secret and a gzip Accept-Encoding header.
        /// </summary>
        internal Dictionary<string, string> GetPostHeader()
        {
            IAppCenterDeviceInfo appCenterDeviceInfo = ApplicationContainer.Resolve<IAppCenterDeviceInfo>();

            Dictionary<string, string> header = new Dictionary<string, string>
            {
                { "Install-ID", appCenterDeviceInfo.GetInstallId() },
                { "App-Secret", appCenterDeviceInfo.GetAppSecret() },
                {"Accept-Encoding", GZIP }
            };

            return header;
        }

        /// <summary>
        /// Sends the startSession log. On OK the counter is reset and the first batch is posted.
        /// Otherwise the header is resent until the third attempt fails, and then the run ends as
        /// failed. Without a network service the run fails at once.
        /// </summary>
        internal void PostHeader(Guid sid)
        {
            AllLogs sessionLog = CreateStartSession(sid, v_Device);

            if (v_NetworkService != null)
            {
                v_Logger.Information("Sending the Session Header with Session Id : {SessionId}", sid);
                v_RetryCount++;
                ApiInfo requestApiInfo = new ApiInfo
                {
                    Method = HttpMethod.Post,
                    ApiBaseUrl = AppCenterURL,
                    ApiUrl = AppCenterURI,
                    Headers = GetPostHeader()
                };

                FireAndWaitCallInfo callInfo = new FireAndWaitCallInfo(Guid.Empty, ApiIdentifier.UploadBluetoothAnalyticsLogs, true);

                v_NetworkService.ExecuteAnonymousRequestFireAndWaitForCallBackAsync(requestApiInfo, GenerateProviderAccessInfoFromDetails(), callInfo, (result) =>
                {
                    if (result.RawResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        v_Logger.Information("Session Header Sent with Session Id : {SessionId}", sid);
                        v_RetryCount = 0;
                        PostNextBatchOfLogs(sid);
                    }
                    else if (v_RetryCount < 3)
                    {
                        v_Logger.Information("Retry sending the Session Header with Session Id : {SessionId}", sid);
                        PostHeader(sid);
                    }
                    else
                    {
                        UpdatePostAnalyticsLogResult(result: false);
                    }
                },
            sessionLog);
            }
            else
            {
                UpdatePostAnalyticsLogResult(result: false);
            }
        }

        /// <summary>
        /// Reads the next batch, which also marks those rows InTransit, and posts it. An empty read
        /// means every row has been sent, so the run ends as a success.
        /// </summary>
        internal void PostNextBatchOfLogs(Guid sid)
        {
            List<BluetoothAnalyticsData> logsToPost = v_BluetoothAnalyticsDataServices.GetSpecificNumberOfDataToBeSend(LogBatchCount);
            List<AppCenterLog> logs = new List<AppCenterLog>();

            foreach (var log in logsToPost)
            {
                logs.Add(CreateEventLog(sid, v_Device, log));
            }
            if (logs.Count > 0)
            {
                AllLogs arrayOfLogs = new AllLogs();
                arrayOfLogs.SetLogs(logs.ToArray());
                PostAppCenterRequestHttpClient(arrayOfLogs, sid);
            }
            else
            {
                UpdatePostAnalyticsLogResult(result: true);
            }
        }

        /// <summary>
        /// Posts one batch. On OK the rows in transit are deleted and the next batch is read, so
        /// the chain loops until the table is empty. A failure resends the same logs object,
        /// without reading the table again, until three attempts have failed.
        /// </summary>
        internal void PostAppCenterRequestHttpClient(AllLogs logs, Guid sid)
        {
            if (v_NetworkService != null)
            {
                v_Logger.Information("Sending the {LogsCount} Logs with Session Id : {SessionId}", logs.Logs.Length, sid);
                v_RetryCount++;
                ApiInfo requestApiInfo = new ApiInfo
                {
                    Method = HttpMethod.Post,
                    ApiBaseUrl = AppCenterURL,
                    ApiUrl = AppCenterURI,
                    Headers = GetPostHeader()
                };

                FireAndWaitCallInfo callInfo = new FireAndWaitCallInfo(Guid.Empty, ApiIdentifier.UploadBluetoothAnalyticsLogs, true);

                v_NetworkService.ExecuteAnonymousRequestFireAndWaitForCallBackAsync(requestApiInfo, GenerateProviderAccessInfoFromDetails(), callInfo, (result) =>
                {
                    if (result.RawResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        v_Logger.Information("Logs are posted");
                        v_RetryCount = 0;
                        // Deleting before reading the next batch keeps these rows out of it and
                        // frees their Ids.
                        v_BluetoothAnalyticsDataServices.DeleteEventsInTransit();
                        PostNextBatchOfLogs(sid);
                    }
                    else if (v_RetryCount < 3)
                    {
                        v_Logger.Information("Retry sending the logs again");
                        PostAppCenterRequestHttpClient(logs, sid);
                    }
                    else
                    { 
                        UpdatePostAnalyticsLogResult(result: false);
                    }
                },
        logs);
            }
            else
            {
                UpdatePostAnalyticsLogResult(result: false);
            }

        }
        /// <summary>
        /// Ends the run. Success deletes any rows still flagged, and failure unflags them so they
        /// are sent in a later run. Either way the status leaves Started, so the next
        /// PostBluetoothAnalyticsData call is accepted.
        /// </summary>
        internal void UpdatePostAnalyticsLogResult(bool result)
        {
            v_Device = null;
            if (result)
            {
                v_PostStatus = PostAnalyticsDataStatus.Success;
                v_Logger.Information("All Bluetooth logs are sent successfully to AppCenter");
                v_BluetoothAnalyticsDataServices.DeleteEventsInTransit();
            }
            else
            {
                v_PostStatus = PostAnalyticsDataStatus.Failed;
                v_Logger.Information("Posting logs to the AppCenter is failed");
                v_BluetoothAnalyticsDataServices.ClearEventsInTransit();
            }
        }

        /// <summary>
        /// Entry point: resets the retry counter, then starts the session unless an upload is
        /// already in progress.
        /// </summary>
        public void PostBluetoothAnalyticsData()
        {
            v_RetryCount = 0;
            GetAppCenterDeviceInfoAndPostHeader();
        }

        /// <summary>
        /// Records the rejected overlapping call both in the log and as a tracked event.
        /// </summary>
        private void LogConcurrentCalls()
        {
            string logMessage = "Rejecting concurrent call for posting bluetooth analytics data to AppCenter.";
            v_Logger.Information(logMessage);
            PellaRelAnalytics.TrackEvent("PostBluetoothAnalyticsData", new Dictionary<string, string>() {
                {"ConcurrentAppCenterCallReceived", logMessage }
            });
        }
    }
}
