/*
 * Declares Bluetooth analytics operations: recording events, updating RSSI or device name, taking
 * a given number of records to send, sending logs to App Center, and deleting or clearing
 * in-transit events.
 */
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services
{
    public interface IBluetoothAnalyticsDataServices
    {
        void LogBluetoothEvent(string eventName, uint dataSize = 0, string uuids = null,
                               string deviceName = null, string connectionTriggerEvents = null);
        void UpdateRSSI(int rssi);
        void UpdateDeviceName(string deviceName);
        List<BluetoothAnalyticsData> GetSpecificNumberOfDataToBeSend(int count);
        void SendLogsToAppCenter();
        void DeleteEventsInTransit();
        void ClearEventsInTransit();
    }
}
