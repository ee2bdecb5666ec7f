// Stand-in for the implanted monitor and for the phone's Bluetooth side that the Android head gives
// the app (IScanner, IBluetoothManager): a plain monitor that advertises its serial number while it
// is in range of the phone, and answers the app's commands as its GATT profile (MonitorProfile)
// says: a manual transmission or a symptom mark is answered with the size of the uplink, then the
// uplink in packets of an index and up to 19 bytes; it keeps the app's acknowledgements. It can be
// out of range, or fail the symptom marks it is asked for.
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Text.Json;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Base;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces;

namespace Pelvitix.Stubs.Monitor;

public enum MonitorState
{
    InRange,
    OutOfRange,
    FailsRecording,
}

/// <summary>
/// The patient's implanted monitor.
/// </summary>
public sealed class ImplantedMonitor(string serialNumber)
{
    private const int PacketSize = 19;

    public string SerialNumber { get; } = serialNumber;

    public string Address => "MONITOR-" + SerialNumber;

    public MonitorState State { get; set; } = MonitorState.InRange;

    /// <summary>
    /// The commands the monitor was sent, in order.
    /// </summary>
    public List<byte> Commands { get; } = new();

    /// <summary>
    /// The acknowledgements the app wrote: the index of the next packet it waits for, and the
    /// packets after it that it holds.
    /// </summary>
    public List<byte[]> Acknowledgements { get; } = new();

    public bool IsReachable => State != MonitorState.OutOfRange;

    /// <summary>
    /// What the monitor sends for a command: the uplink's data, or null when it fails the command.
    /// </summary>
    internal byte[] Answer(byte[] command)
    {
        Commands.Add(command[0]);
        if (command[0] == MonitorProfile.SymptomMarkCommand)
        {
            return State == MonitorState.FailsRecording ? null : Uplink("SymptomMark", DateTimeOffset.FromUnixTimeMilliseconds(BitConverter.ToInt64(command, 1)).UtcDateTime);
        }

        return Uplink("ManualTransmission", DateTime.UtcNow);
    }

    internal static List<byte[]> Packets(byte[] uplink)
    {
        return uplink.Chunk(PacketSize).Select((chunk, index) => new[] { (byte)index }.Concat(chunk).ToArray()).ToList();
    }

    private byte[] Uplink(string kind, DateTime time)
    {
        return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { SerialNumber, Kind = kind, Time = time }));
    }
}

/// <summary>
/// The phone's Bluetooth: it hears the monitor while the phone's Bluetooth is on and the monitor is
/// in range, and connects to it.
/// </summary>
public sealed class PhoneBluetooth(ImplantedMonitor monitor, Func<bool> isBluetoothOn) : IScanner, IBluetoothManager
{
    private readonly Subject<ScannedDevice> _deviceDiscovered = new();
    private CancellationTokenSource _scan;

    public IObservable<ScannedDevice> DeviceDiscovered => _deviceDiscovered.AsObservable();

    private bool CanReach => isBluetoothOn() && monitor.IsReachable;

    public void StartScan()
    {
        _scan = new CancellationTokenSource();
        var token = _scan.Token;
        _ = Task.Run(async () =>
        {
            // The monitor advertises twice a second.
            while (!token.IsCancellationRequested)
            {
                await Task.Delay(500);
                if (CanReach && !token.IsCancellationRequested)
                {
                    _deviceDiscovered.OnNext(new ScannedDevice { Address = monitor.Address, Name = monitor.SerialNumber });
                }
            }
        });
    }

    public void StopScan()
    {
        _scan?.Cancel();
    }

    public async Task<IBluetoothConnection> Connect(string address, TimeSpan timeout)
    {
        if (address == monitor.Address && CanReach)
        {
            return new MonitorConnection(monitor, () => CanReach);
        }

        await Task.Delay(timeout);
        return null;
    }
}

/// <summary>
/// A GATT connection to the monitor.
/// </summary>
internal sealed class MonitorConnection(ImplantedMonitor monitor, Func<bool> canReach) : IBluetoothConnection
{
    private readonly Subject<CharacteristicValue> _valueChanged = new();
    private readonly Subject<bool> _disconnected = new();
    private readonly HashSet<Guid> _subscribed = new();
    private bool _isOpen = true;

    public IObservable<CharacteristicValue> ValueChanged => _valueChanged.AsObservable();

    public IObservable<bool> Disconnected => _disconnected.AsObservable();

    public LECharacteristicProperties GetProperties(Guid characteristic)
    {
        return characteristic == MonitorProfile.ControlCharacteristic ? LECharacteristicProperties.Indicate
            : characteristic == MonitorProfile.UplinkCharacteristic ? LECharacteristicProperties.Notify
            : LECharacteristicProperties.Write | LECharacteristicProperties.WriteWithoutResponse;
    }

    public Task<bool> WriteDescriptor(Guid characteristic, byte[] cccDescriptorValue)
    {
        var expected = GetProperties(characteristic).HasFlag(LECharacteristicProperties.Indicate) ? CccDescriptorValue.EnableIndicationValue : CccDescriptorValue.EnableNotificationValue;
        if (cccDescriptorValue.SequenceEqual(expected))
        {
            _subscribed.Add(characteristic);
        }

        return Task.FromResult(_isOpen);
    }

    public Task<bool> Write(Guid characteristic, byte[] value, LECharacteristicWriteType writeType)
    {
        if (!_isOpen)
        {
            return Task.FromResult(false);
        }

        if (characteristic == MonitorProfile.CommandCharacteristic)
        {
            var uplink = monitor.Answer(value);
            _ = Task.Run(() => uplink == null ? Send(MonitorProfile.ControlCharacteristic, new[] { MonitorProfile.CommandFailed }) : SendUplink(uplink));
        }
        else if (characteristic == MonitorProfile.AcknowledgementCharacteristic)
        {
            monitor.Acknowledgements.Add(value);
        }

        return Task.FromResult(true);
    }

    public void Dispose()
    {
        _isOpen = false;
    }

    private async Task SendUplink(byte[] uplink)
    {
        await Send(MonitorProfile.ControlCharacteristic, new[] { MonitorProfile.UplinkStart }.Concat(BitConverter.GetBytes((uint)uplink.Length)).ToArray());
        foreach (var packet in ImplantedMonitor.Packets(uplink))
        {
            await Send(MonitorProfile.UplinkCharacteristic, packet);
        }
    }

    private async Task Send(Guid characteristic, byte[] value)
    {
        await Task.Delay(20);
        if (!_isOpen)
        {
            return;
        }

        if (!canReach())
        {
            // The monitor went out of range: the phone loses the connection.
            _isOpen = false;
            _disconnected.OnNext(true);
        }
        else if (_subscribed.Contains(characteristic))
        {
            _valueChanged.OnNext(new CharacteristicValue { Characteristic = characteristic, Value = value });
        }
    }
}
