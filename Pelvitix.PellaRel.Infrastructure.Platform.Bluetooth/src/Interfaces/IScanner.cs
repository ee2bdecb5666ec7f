using System;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces
{
    /// <summary>
    /// The phone's Bluetooth LE scanner; the platform head registers it.
    /// </summary>
    public interface IScanner
    {
        /// <summary>
        /// Each device heard while the scanner scans.
        /// </summary>
        IObservable<ScannedDevice> DeviceDiscovered { get; }

        void StartScan();

        void StopScan();
    }

    /// <summary>
    /// A device heard by the scanner: its address and the name it advertises (a monitor advertises
    /// its serial number).
    /// </summary>
    public class ScannedDevice
    {
        public string Address { get; set; }

        public string Name { get; set; }
    }
}
