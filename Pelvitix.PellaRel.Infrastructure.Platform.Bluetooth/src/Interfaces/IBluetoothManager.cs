using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces
{
    /// <summary>
    /// The phone's Bluetooth LE connections to the devices its scanner found; the platform head
    /// registers it.
    /// </summary>
    public interface IBluetoothManager
    {
        /// <summary>
        /// Connects to the device at the address; null when it cannot be reached in time.
        /// </summary>
        Task<IBluetoothConnection> Connect(string address, TimeSpan timeout);
    }

    /// <summary>
    /// A GATT connection to a device.
    /// </summary>
    public interface IBluetoothConnection : IDisposable
    {
        /// <summary>
        /// The values the device notifies or indicates, with their characteristic.
        /// </summary>
        IObservable<CharacteristicValue> ValueChanged { get; }

        /// <summary>
        /// Raised when the device drops the connection.
        /// </summary>
        IObservable<bool> Disconnected { get; }

        LECharacteristicProperties GetProperties(Guid characteristic);

        /// <summary>
        /// Writes the client characteristic configuration descriptor of the characteristic
        /// (CccDescriptorValue).
        /// </summary>
        Task<bool> WriteDescriptor(Guid characteristic, byte[] cccDescriptorValue);

        Task<bool> Write(Guid characteristic, byte[] value, LECharacteristicWriteType writeType);
    }

    public class CharacteristicValue
    {
        public Guid Characteristic { get; set; }

        public byte[] Value { get; set; }
    }
}
