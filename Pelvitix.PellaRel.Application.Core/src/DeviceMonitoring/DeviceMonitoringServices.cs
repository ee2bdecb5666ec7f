using System;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.PromiscuousScan
{
    /// <summary>
    /// Finds a device among all that the phone's scanner hears, by the name it advertises.
    /// </summary>
    public interface IPromiscuousScanService
    {
        /// <summary>
        /// The first device heard that advertises the serial number, or null once the time is up.
        /// </summary>
        Task<ScannedDevice> FindDevice(string serialNumber, TimeSpan timeout, CancellationToken token);
    }

    public class PromiscuousScanService : IPromiscuousScanService
    {
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(PromiscuousScanService));

        public async Task<ScannedDevice> FindDevice(string serialNumber, TimeSpan timeout, CancellationToken token)
        {
            var scanner = ApplicationContainer.Resolve<IScanner>();
            var found = new TaskCompletionSource<ScannedDevice>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (scanner.DeviceDiscovered.Where(device => string.Equals(device.Name, serialNumber, StringComparison.OrdinalIgnoreCase)).Subscribe(device => found.TrySetResult(device)))
            {
                scanner.StartScan();
                try
                {
                    await Task.WhenAny(found.Task, Task.Delay(timeout, token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    scanner.StopScan();
                }
            }

            Logger.Information("Scan for {SerialNumber}: {Found}", serialNumber, found.Task.IsCompleted ? "found" : "not found");
            return found.Task.IsCompleted ? found.Task.Result : null;
        }
    }
}

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.GalaxyDeviceBase
{
    /// <summary>
    /// Passes what the monitor sends through the phone on to the patient gateway.
    /// </summary>
    public interface ICommStateCallService
    {
        /// <summary>
        /// Sends the monitor's uplink; true once the gateway took it.
        /// </summary>
        Task<bool> SendUplink(CareLinkIdentity identity, byte[] uplink);
    }

    public class CommStateCallService : ICommStateCallService
    {
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(CommStateCallService));

        public async Task<bool> SendUplink(CareLinkIdentity identity, byte[] uplink)
        {
            var result = await ApplicationContainer.Resolve<ICareLinkGateways>().SendTransmission(identity, uplink);
            Logger.Information("Uplink of {Bytes} bytes sent: {Status}", uplink.Length, result.Status);
            return result.Status == ApiCallStatus.Success;
        }
    }

    /// <summary>
    /// The monitors of the signed-in patient, one per device communication id.
    /// </summary>
    public interface IDevicesManager
    {
        /// <summary>
        /// The monitor of the saved cartridge when it has this device communication id, made on
        /// first use; else null.
        /// </summary>
        IDeviceMonitor GetDeviceMonitor(Guid deviceCommunicationId);

        void Clear();
    }

    public class DevicesManager : IDevicesManager
    {
        private readonly ConcurrentDictionary<Guid, IDeviceMonitor> _deviceMonitors = new ConcurrentDictionary<Guid, IDeviceMonitor>();

        public IDeviceMonitor GetDeviceMonitor(Guid deviceCommunicationId)
        {
            var cartridge = CartridgeRepository.GetCarelinkCartridgeFromRepository();
            if (cartridge == null || cartridge.DeviceCommunicationId != deviceCommunicationId)
            {
                return null;
            }

            return _deviceMonitors.GetOrAdd(deviceCommunicationId, _ => new LinqIIDeviceMonitor(cartridge));
        }

        public void Clear()
        {
            _deviceMonitors.Clear();
        }
    }
}
