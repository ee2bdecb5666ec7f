/*
 * Records Bluetooth events as snapshots of app, battery and platform state, and queues them for
 * upload. Discovery and Connected events go straight to the analytics tracker. Every other event
 * is written to a capped local table on a background task. The upload side (see
 * PostAnalyticsOperation) calls the batch methods in order: GetSpecificNumberOfDataToBeSend marks
 * rows InTransit, then DeleteEventsInTransit removes them after a successful post, or
 * ClearEventsInTransit returns them to the queue after a failure. A static lock serializes every
 * table change these methods make, and the foreground flag follows app lifecycle events from the
 * platform.
 */
using System.Collections.Generic;
using System.Linq;
using Serilog;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Interface;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Common;
using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services
{
    public class BluetoothAnalyticsDataServices : IBluetoothAnalyticsDataServices
    {
        #region Constant
        public const string CONNECTION_TRIGGERED = "ConnectionTriggered";
        public const string CONNECTION_ISSUED = "ConnectionIssued";

        public const string TRIGGER_REASON_MANUAL = "Manual";
        public const string TRIGGER_REASON_ALERT = "Alert";
        public const string TRIGGER_REASON_PUSH = "Push";
        public const string TRIGGER_REASON_NONE = "None";

        public const string EVENT_CONNECTED = "Connected";
        public const string EVENT_CONNECT_ERROR = "ConnectError";
        public const string EVENT_RECONNECT = "ReConnect";
        public const string EVENT_DISCONNECTED = "Disconnected";
        public const string EVENT_DISCONNECTED_ERROR = "DisconnectedError";
        public const string EVENT_SCAN_START = "ScanStart";
        public const string EVENT_SCAN_STOP = "ScanStop";
        public const string EVENT_SCAN_FAILED = "ScanFailed";
        public const string EVENT_RSSI_UPDATE = "RSSIUpdate";
        public const string EVENT_BLUETOOTH_DISCOVERY = "Discovery";
        public const string EVENT_BLUETOOTH_DOWNLINK = "Downlink";
        public const string EVENT_BLUETOOTH_UPLINK_STARTED = "Uplink-Started";
        public const string EVENT_BLUETOOTH_UPLINK_COMPLETED = "Uplink-Completed";
        public const string EVENT_BLUETOOTH_UPLINK_IMMEDIATE = "Uplink-Immediate";
        /// <summary>
        /// Events named here are sent to the tracker instead of being stored; no other event
        /// reaches the tracker through this class.
        /// </summary>
        private readonly List<string> v_ListOfEventForTrackEvents = new List<string>(new string[] { EVENT_BLUETOOTH_DISCOVERY , EVENT_CONNECTED});
        #endregion

        /// <summary>
        /// Static, so every instance of this class shares one lock over the same table.
        /// </summary>
        private static readonly object v_Lock = new object();
        private IRepository v_Repository;
        private int v_Rssi;
        private bool v_IsAppInForeground = true;
        private string v_DeviceName = string.Empty;
        /// <summary>
        /// Cap on stored rows; the internal constructor can lower it, for example to exercise
        /// eviction with a small table.
        /// </summary>
        private readonly int v_LogMaxCount = 10000;

        protected static ILogger v_Logger => Log.Logger.ForContext("SourceContext", "BluetoothAnalytics");

        public BluetoothAnalyticsDataServices(IRepository repository = null)
        {
            Initialize(repository);
        }

        internal BluetoothAnalyticsDataServices(int count, IRepository repository = null)
        {
            v_LogMaxCount = count;
            Initialize(repository);
        }

        /// <summary>
        /// A repository passed in is used as given, with no table creation. Without one, the app
        /// repository is resolved and the BluetoothAnalyticsData table is created on it.
        /// </summary>
        private void Initialize(IRepository repository = null)
        {
            if (repository == null)
            {
                repository = ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.PellaRelB2B);
                repository.CreateDatabaseTable<Model.BluetoothAnalyticsData>();
            }

            v_Repository = repository;

            IPlatformStateEvents platformStateEvents = ApplicationContainer.Resolve<IPlatformStateEvents>();

            // Without platform events the foreground flag is never updated and stays at its
            // initial true.
            if (platformStateEvents == null)
            {
                return;
            }

            // The empty error handler ignores a failing event stream; the flag then keeps its last
            // value.
            platformStateEvents.PlatformEvents.AsObservable().Subscribe(
                                 (platformEvent) => HandleAppPlatformEvent(platformEvent),
                                 (exception => { }));

        }

        /// <summary>
        /// Only foreground and background events change state; any other platform event is ignored.
        /// </summary>
        private void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            switch (platformEvent)
            {
                case PlatformEvents.AppForeGround:
                    {
                        v_Logger.Debug("Updated App Moved to Foreground");
                        v_IsAppInForeground = true;
                        break;
                    }
                case PlatformEvents.AppBackGround:
                    v_Logger.Debug("Updated App Moved to Background");
                    v_IsAppInForeground = false;
                    break;
            }
        }

        /// <summary>
        /// Inserts one row and keeps the table at no more than v_LogMaxCount rows by first deleting
        /// the oldest. With a cap of 10000 and 10000 rows stored, the smallest Id is deleted, then
        /// the new row is added, leaving 10000.
        /// </summary>
        private void WriteBlutoothLogDataToDatabase(BluetoothAnalyticsData entry)
        {
            if (entry == null)
                return;

            // Count, eviction and insert run under the shared lock, so two concurrent writes
            // cannot both see room and overrun the cap.
            lock (v_Lock)
            {
                int count = v_Repository.GetCount<BluetoothAnalyticsData>();

                if (count >= v_LogMaxCount)
                {
                    int older = v_Repository.GetAllEntries<BluetoothAnalyticsData>().Min(xx => xx.Id);
                    v_Repository.DeleteEntry<BluetoothAnalyticsData>(older);

                }

                // Clears any Id the caller set before inserting, so the auto-increment key picks
                // the row's Id.
                entry.Id = 0;
                v_Repository.AddEntry(entry);

            }
        }

        /// <summary>
        /// Builds a snapshot of the event and the current service state, then routes it to the
        /// tracker or to the table. A non-null deviceName also becomes the remembered name for
        /// later events. RSSI comes from the last UpdateRSSI call, not from a parameter.
        /// </summary>
        public void LogBluetoothEvent(string eventName, UInt32 dataSize = 0, string uuids = null, string deviceName = null, string connectionTriggerEvents = null)
        {
            DateTime currentTimeInUTC = DateTime.UtcNow;
            if (deviceName != null)
            {
                v_DeviceName = deviceName;
            }

            ICrossPlatformService crossPlatformService = ApplicationContainer.Resolve<ICrossPlatformService>();
            IAnalyticInformation analyticInformation = ApplicationContainer.Resolve<IAnalyticInformation>();
            // The battery value is scaled by 100 and truncated by the int cast: a reading of 0.425
            // is stored as 42.
            BluetoothAnalyticsData data = new BluetoothAnalyticsData()
            {
                EventTime = currentTimeInUTC,
                EventType = eventName,
                AppInForeground = v_IsAppInForeground,
                DataSize = (int)dataSize,
                MobileAppID = analyticInformation.GetMobileInstallationId(),
                UUID = uuids,
                RSSI = v_Rssi,
                DeviceName = v_DeviceName,
                ConnectionTriggerEvents = connectionTriggerEvents,
                BatteryPercentage = (int)(crossPlatformService.GetBatteryPercentage() * 100),
                BatteryState = crossPlatformService.GetBatteryState(),
                BatteryPowerSource = crossPlatformService.GetBatteryPowerSource(),
            };

            // Adds the power, location and idle flags, and rereads the foreground flag, before the
            // event is routed.
            UpdatePlatformStatus(data);

            if (v_ListOfEventForTrackEvents.Contains(eventName))
            {
                TrackEvent(data);
            }
            else
            {
                // Stores the row on a thread-pool task, so this call returns before the row is
                // written. The row's time is still the one taken at the top of this method.
                Task.Run(() => WriteBlutoothLogDataToDatabase(data));
            }
        }

        private void TrackEvent(BluetoothAnalyticsData data)
        {
            if (data != null)
            {
                // The event type becomes part of the name, for example "Bluetooth_Connected",
                // which is why the EventType property is then removed.
                string eventName = $"Bluetooth_{ data.EventType}";
                Dictionary<string, string> properties = new Dictionary<string, string>();
                Model.AppCenterSchema.Property[] arrayOfproperties = ApplicationContainer.Resolve<IPostAnalyticsOperation>().GetTypedProperties(data);
                foreach (Model.AppCenterSchema.Property property in arrayOfproperties)
                {
                    // Names from GetTypedProperties are distinct, so Add does not meet a duplicate
                    // key.
                    properties.Add(property.Name, property.Value);
                }
                properties.Remove("EventType");
                PellaRelAnalytics.TrackEvent(eventName, properties);
            }
        }

        /// <summary>
        /// Power-save counts only when explicitly Enabled, while the other three flags count as
        /// granted unless explicitly Disabled. A status that is neither therefore yields
        /// IsPowerSaveMode false but IsLocationPermissionGranted true. When no platform status is
        /// available those four flags keep their false defaults. The idle and foreground fields are
        /// set in every case.
        /// </summary>
        private void UpdatePlatformStatus(BluetoothAnalyticsData data)
        {
            IPlatformStateService platformStateService = ApplicationContainer.Resolve<IPlatformStateService>();
            PlatformStatus platformStatus = platformStateService.PlatformState;
            if (platformStatus != null)
            {
                data.IsPowerSaveMode = platformStatus.IsInLowPowerMode == PlatfomStatuses.Enabled ? true : false;
                data.IsGlobalLocationGranted = platformStatus.IsGlobalLocationEnabled != PlatfomStatuses.Disabled ? true : false;
                data.IsLocationPermissionGranted = platformStatus.IsLocationPermissionEnabled != PlatfomStatuses.Disabled ? true : false;
                data.IsIgnoreBatteryOptimization = platformStatus.IsBatteryOptimizationIgnoreEnabled != PlatfomStatuses.Disabled ? true : false;
            }

            data.IsIdleMode = platformStateService.IsPhoneInIdleMode();
            data.AppInForeground = v_IsAppInForeground;
        }


        public void UpdateRSSI(int rssi)
        {
            v_Rssi = rssi;
        }

        public void UpdateDeviceName(string deviceName)
        {
            v_DeviceName = deviceName;
            v_Logger.Debug("Device name is updated to {DeviceName}", deviceName);
        }

        /// <summary>
        /// Reads up to count rows and marks them InTransit for the upload in progress. The rows
        /// come back in the database's default order.
        /// </summary>
        public List<BluetoothAnalyticsData> GetSpecificNumberOfDataToBeSend(int count)
        {
            lock (v_Lock)
            {
                List<BluetoothAnalyticsData> logsToPost = v_Repository.Query<BluetoothAnalyticsData>($"select * from BluetoothAnalyticsData limit {count}");

                // Marks the Id range from the smallest to the largest Id read. For Ids 5 to 54
                // read, every row with an Id in 5..54 is flagged.
                if (logsToPost.Any())
                {
                    int firstId = logsToPost.Min(arg => arg.Id);
                    int lastId = logsToPost.Max(arg => arg.Id);
                    v_Repository.Query<BluetoothAnalyticsData>($"update BluetoothAnalyticsData set InTransit = 1 where Id between {firstId} and {lastId}");
                }
                v_Logger.Debug("Number of events are extracted from database is {NumberOfEvents}", logsToPost.Count);
                return logsToPost;
            }
        }

        /// <summary>
        /// Called after a batch posts successfully: removes every row currently flagged InTransit.
        /// </summary>
        public void DeleteEventsInTransit()
        {
            lock (v_Lock)
            {
                v_Repository.Query<BluetoothAnalyticsData>($"delete from BluetoothAnalyticsData where InTransit = 1");
            }
        }

        /// <summary>
        /// Called after a failed upload: unflags every row, so those rows are read and sent again
        /// by a later upload.
        /// </summary>
        public void ClearEventsInTransit()
        {
            lock (v_Lock)
            {
                v_Repository.Query<BluetoothAnalyticsData>($"update BluetoothAnalyticsData set InTransit = 0");
            }
        }

        /// <summary>
        /// Starts an upload only when the table holds at least one row; the posting itself runs
        /// through IPostAnalyticsOperation.
        /// </summary>
        public void SendLogsToAppCenter()
        {
            int count = v_Repository.GetCount<BluetoothAnalyticsData>();
            if (count > 0)
            {
                v_Logger.Information("Started sending the bluetooth Logs to the AppCenter");
                IPostAnalyticsOperation postAnalyticsOperations = ApplicationContainer.Resolve<IPostAnalyticsOperation>();
                postAnalyticsOperations.PostBluetoothAnalyticsData();
            }
        }
    }
}
