using System;

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Enums
{
    /// <summary>
    /// Where a symptom mark on the monitor stands.
    /// </summary>
    public enum SymptomMarkStatus
    {
        New,
        Started,
        Progressed,
        Finished,
        TimeOut,
        Failed,
    }

    /// <summary>
    /// What the device monitor does after a device communication status check.
    /// </summary>
    public enum DeviceMonitorAction
    {
        None,

        /// <summary>
        /// This phone is the monitor's primary phone: look for the monitor.
        /// </summary>
        ScanForMonitor,
    }
}

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Base
{
    /// <summary>
    /// The monitor's GATT profile as the app uses it: the app writes a command, the monitor
    /// indicates the size of the uplink it will send (or that it failed), sends the uplink in
    /// packets of an index and up to 19 bytes, and the app acknowledges the packets it holds.
    /// </summary>
    public static class MonitorProfile
    {
        public static readonly Guid CommandCharacteristic = new Guid("6e400002-b5a3-f393-e0a9-e50e24dc4179");
        public static readonly Guid ControlCharacteristic = new Guid("6e400003-b5a3-f393-e0a9-e50e24dc4179");
        public static readonly Guid UplinkCharacteristic = new Guid("6e400004-b5a3-f393-e0a9-e50e24dc4179");
        public static readonly Guid AcknowledgementCharacteristic = new Guid("6e400005-b5a3-f393-e0a9-e50e24dc4179");

        /// <summary>
        /// Commands: a manual transmission; a symptom mark, followed by the time of the mark
        /// (Unix milliseconds, 8 bytes).
        /// </summary>
        public const byte ManualTransmissionCommand = 0x01;
        public const byte SymptomMarkCommand = 0x02;

        /// <summary>
        /// Control frames: the uplink starts, followed by its size in bytes (4 bytes); the command
        /// failed.
        /// </summary>
        public const byte UplinkStart = 0x10;
        public const byte CommandFailed = 0x1F;
    }
}
