using System;
using SQLite;

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces
{
    /// <summary>
    /// Watches one of the patient's devices.
    /// </summary>
    public interface IDeviceMonitor
    {
        Guid DeviceCommunicationId { get; }
    }

    /// <summary>
    /// Watches an implanted monitor, which sends its transmissions through the phone.
    /// </summary>
    public interface IOrionDeviceMonitor : IDeviceMonitor
    {
        bool IsManualTransmissionInProgress { get; }

        bool CanPerformManualTransmission();

        void InitiateManualTransmission();

        /// <summary>
        /// Publishes, after a manual transmission, whether the monitor's uplink answered.
        /// </summary>
        IObservable<bool> TransmissionUplinkResponseReceived { get; }
    }
}

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Base
{
    /// <summary>
    /// A command from the clinic, waiting to be sent down to the monitor.
    /// </summary>
    public class DownlinkCommand
    {
        [PrimaryKey]
        public Guid CorrelationId { get; set; }

        /// <summary>
        /// The serial number of the monitor the command is for.
        /// </summary>
        public string SerialNumber { get; set; }
    }
}
