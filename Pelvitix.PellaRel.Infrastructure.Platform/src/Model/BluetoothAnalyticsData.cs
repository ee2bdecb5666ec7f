/*
 * Describes one stored Bluetooth event as a row of the local SQLite table: the event name and UTC
 * time, signal strength, device name, app, battery and platform flags captured when it was logged,
 * plus an upload marker.
 */
using SQLite;
using System;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model
{
    public class BluetoothAnalyticsData
    {
        /// <summary>
        /// Auto-incremented, so smaller Ids are older rows; the service evicts the row with the
        /// smallest Id when the table is full.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string EventType { get; set; }

        public DateTime EventTime { get; set; }

        public Guid MobileAppID { get; set; }

        public string UUID { get; set; }

        public int RSSI { get; set; }

        public bool AppInForeground { get; set; }

        public int DataSize { get; set; }

        public string DeviceName { get; set; }

        public bool IsPowerSaveMode { get; set; }

        public bool IsIdleMode { get; set; }

        public bool IsIgnoreBatteryOptimization { get; set; }

        public bool IsLocationPermissionGranted { get; set; }

        public bool IsGlobalLocationGranted { get; set; }

        /// <summary>
        /// Set to true while the row is in a batch being uploaded, and reset to false if that
        /// upload fails.
        /// </summary>
        public bool InTransit { get; set; }

        public string ConnectionTriggerEvents { get; set; }

        public int BatteryPercentage { get; set; }
        
        public string BatteryState { get; set; }

        public string BatteryPowerSource { get; set; }
    }
}
