/*
 * InitiateManualTransmission and StartSymptomMark each set their in-progress flag and start
 * RunSession without awaiting it. RunSession calls ReadUplink, which scans for the monitor by
 * serial number, connects, enables the control and uplink characteristics, writes the command and
 * gathers packets until the expected length has arrived. A non-null uplink is sent to the comm
 * state service and the transmission history is refreshed, then the session's callback clears its
 * flag. The start methods do not check CanPerformManualTransmission, so callers test it first.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Base;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Enums;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.GalaxyDeviceBase;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.PromiscuousScan;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice
{
    /// <summary>
    /// The patient's implanted monitor, reached through the phone's Bluetooth: it sends the
    /// monitor a manual transmission or a symptom mark, reads the uplink that answers it, passes
    /// the uplink on to the patient gateway and publishes how the session went.
    /// </summary>
    public class LinqIIDeviceMonitor : IOrionDeviceMonitor
    {
        /// <summary>
        /// Emits one value per ended manual transmission: true once the uplink reached the gateway,
        /// false on any failure or cancellation. Symptom marks report through
        /// SymptomMarkStatusUpdate instead.
        /// </summary>
        private readonly Subject<bool> _transmissionUplinkResponseReceived = new Subject<bool>();
        /// <summary>
        /// This is replaced at the start of every session, so CancelSymptomMark reaches only the
        /// most recent session, of whichever kind.
        /// </summary>
        private CancellationTokenSource _session;

        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(LinqIIDeviceMonitor));

        private static IBluetoothAnalyticsDataServices BluetoothAnalytics => ApplicationContainer.Resolve<IBluetoothAnalyticsDataServices>();

        public LinqIIDeviceMonitor(CareLinkCartridge cartridge)
        {
            DeviceCommunicationId = cartridge.DeviceCommunicationId;
            SerialNumber = cartridge.DeviceSerialNumber;
        }

        public Guid DeviceCommunicationId { get; }

        public string SerialNumber { get; }

        /// <summary>
        /// How long the phone looks for the monitor, and waits for each answer of the monitor.
        /// </summary>
        public TimeSpan ScanTimeout { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>
        /// ResponseTimeout serves both as the connect timeout and as the silence allowed between
        /// uplink packets. With 10 s, an uplink may take any length of time as long as each 10 s
        /// window brings new bytes.
        /// </summary>
        public TimeSpan ResponseTimeout { get; set; } = TimeSpan.FromSeconds(10);

        public bool IsManualTransmissionInProgress { get; private set; }

        public bool IsSymptomMarkInProgress { get; private set; }

        public IObservable<bool> TransmissionUplinkResponseReceived => _transmissionUplinkResponseReceived.AsObservable();

        public Subject<SymptomMarkStatus> SymptomMarkStatusUpdate { get; } = new Subject<SymptomMarkStatus>();

        /// <summary>
        /// Only UpdateSymptomMarkStatus writes this; RunSession reads it to keep a TimeOut or
        /// Failed that was already published.
        /// </summary>
        public SymptomMarkStatus LatestSymptomMarkStatus { get; private set; } = SymptomMarkStatus.New;

        /// <summary>
        /// The answer of the last device communication status check.
        /// </summary>
        public DeviceCommunicationStatus DeviceCommunicationStatus { get; private set; }

        public bool CanPerformManualTransmission()
        {
            return !IsManualTransmissionInProgress && !IsSymptomMarkInProgress;
        }

        public void InitiateManualTransmission()
        {
            // The flag is set before the session starts, so CanPerformManualTransmission turns
            // false at once; the session's callback clears it.
            IsManualTransmissionInProgress = true;
            // The task is discarded because RunSession catches its own exceptions and reports the
            // outcome through this callback.
            _ = RunSession(new[] { MonitorProfile.ManualTransmissionCommand }, success =>
            {
                IsManualTransmissionInProgress = false;
                _transmissionUplinkResponseReceived.OnNext(success);
            });
        }

        /// <summary>
        /// Marks a symptom on the monitor now; the status goes from New through Started and
        /// Progressed to Finished, or ends in TimeOut or Failed.
        /// </summary>
        public void StartSymptomMark()
        {
            IsSymptomMarkInProgress = true;
            // Publishing New also resets LatestSymptomMarkStatus, so a TimeOut or Failed left from
            // an earlier mark cannot block this session's final Finished.
            UpdateSymptomMarkStatus(SymptomMarkStatus.New);
            // The command is 9 bytes: byte 0 is the symptom mark code, and bytes 1 to 8 hold the
            // current UTC time in Unix milliseconds as a 64-bit integer in BitConverter's machine
            // byte order.
            var command = new byte[9];
            command[0] = MonitorProfile.SymptomMarkCommand;
            BitConverter.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()).CopyTo(command, 1);
            // This callback only clears the flag; RunSession publishes the final status after
            // calling it.
            _ = RunSession(command, success => IsSymptomMarkInProgress = false);
        }

        /// <summary>
        /// Stops the session with the monitor; it publishes nothing more.
        /// </summary>
        public void CancelSymptomMark()
        {
            // The token is checked only after the scan and while waiting for the uplink, so a
            // session that is connecting, writing or already passing on the uplink runs to its
            // end.
            _session?.Cancel();
            IsSymptomMarkInProgress = false;
        }

        public void UpdateDeviceCommunicationStatus(DeviceCommunicationStatusCheckResult deviceCommunicationStatusCheckResult)
        {
            // A null result, or one without a status, keeps the previous value.
            DeviceCommunicationStatus = deviceCommunicationStatusCheckResult?.DeviceCommunicationStatus ?? DeviceCommunicationStatus;
        }

        /// <summary>
        /// The primary phone of the patient's symptom marking looks for the monitor.
        /// </summary>
        public DeviceMonitorAction EvaluateStatusesAndDetermineActionToPerform()
        {
            // A stored check result takes precedence; before any check, the user account state
            // supplies the symptom marking status.
            var symptomMarking = DeviceCommunicationStatus?.SymptomMarking ?? ApplicationContainer.Resolve<IPellaRelUser>().UserAccountState.SymptomMarking;
            // Pending or Active ask for a scan; any other value, null included, gives None.
            return symptomMarking is SymptomMarkingStatus.Pending or SymptomMarkingStatus.Active ? DeviceMonitorAction.ScanForMonitor : DeviceMonitorAction.None;
        }

        public async Task PerformAction(DeviceMonitorAction action)
        {
            // The scan is skipped while a transmission or symptom mark runs, and the device it
            // finds is discarded here without connecting.
            if (action == DeviceMonitorAction.ScanForMonitor && CanPerformManualTransmission())
            {
                await ApplicationContainer.Resolve<IPromiscuousScanService>().FindDevice(SerialNumber, ScanTimeout, CancellationToken.None);
            }
        }

        private async Task RunSession(byte[] command, Action<bool> ended)
        {
            _session = new CancellationTokenSource();
            var token = _session.Token;
            // This becomes true only once SendUplink has completed; a failure in the later history
            // refresh is caught below and leaves it true.
            var success = false;
            try
            {
                var uplink = await ReadUplink(command, token);
                if (uplink != null)
                {
                    // A missing cartridge is passed on as a null identity rather than stopping the
                    // session.
                    var cartridge = CartridgeRepository.GetCarelinkCartridgeFromRepository();
                    await ApplicationContainer.Resolve<ICommStateCallService>().SendUplink(cartridge?.CareLinkIdentity, uplink);
                    success = true;
                    // The transmission history has the uplink's transmission before the session's end is told.
                    await ApplicationContainer.Resolve<ITransmissionHistoryService>().GetTransmissionHistoryFromCloud(cartridge?.CareLinkIdentity, TriggerEventSource.AppMovedToForeground);
                }
            }
            catch (OperationCanceledException)
            {
                Logger.Information("The session with the monitor was cancelled");
                // Returning here skips the analytics flush and the final status update, so a
                // cancelled mark never publishes TimeOut.
                ended(false);
                return;
            }
            catch (Exception exception)
            {
                // Any other failure falls through with success as it stood, so the session still
                // ends through the normal path below.
                Logger.Error(exception, "The session with the monitor failed");
            }

            ended(success);
            // The Bluetooth events of the session go to the analytics log sink.
            BluetoothAnalytics.SendLogsToAppCenter();
            // Only symptom marks get a final status. A Failed from the monitor or an earlier
            // TimeOut is kept; otherwise success gives Finished, and every other outcome gives
            // TimeOut, such as the monitor not being found or the connection dropping.
            if (command[0] == MonitorProfile.SymptomMarkCommand && LatestSymptomMarkStatus != SymptomMarkStatus.TimeOut && LatestSymptomMarkStatus != SymptomMarkStatus.Failed)
            {
                UpdateSymptomMarkStatus(success ? SymptomMarkStatus.Finished : SymptomMarkStatus.TimeOut);
            }
        }

        /// <summary>
        /// Finds the monitor, sends it the command and reads its uplink; null when the monitor is
        /// not found, does not answer in time, drops the connection or reports a failure.
        /// </summary>
        private async Task<byte[]> ReadUplink(byte[] command, CancellationToken token)
        {
            var isSymptomMark = command[0] == MonitorProfile.SymptomMarkCommand;
            var device = await ApplicationContainer.Resolve<IPromiscuousScanService>().FindDevice(SerialNumber, ScanTimeout, token);
            token.ThrowIfCancellationRequested();
            if (device == null)
            {
                return null;
            }

            // The using disposes the connection on every return from this method, including the
            // early null returns.
            using var connection = await ApplicationContainer.Resolve<IBluetoothManager>().Connect(device.Address, ResponseTimeout);
            if (connection == null)
            {
                BluetoothAnalytics.LogBluetoothEvent(BluetoothAnalyticsDataServices.EVENT_CONNECT_ERROR, deviceName: device.Name);
                return null;
            }

            BluetoothAnalytics.LogBluetoothEvent(BluetoothAnalyticsDataServices.EVENT_CONNECTED, deviceName: device.Name);

            if (isSymptomMark)
            {
                // Started is published only once the connection is up, so a mark that never
                // connects goes from New straight to TimeOut.
                UpdateSymptomMarkStatus(SymptomMarkStatus.Started);
            }

            // Continuations run asynchronously, so the wait loop below never resumes inline on a
            // Bluetooth callback thread. TrySetResult makes the first outcome final and ignores
            // later ones, so a disconnect after a complete uplink keeps the data.
            var done = new TaskCompletionSource<byte[]>(TaskCreationOptions.RunContinuationsAsynchronously);
            var uplinkDataManager = new UplinkDataManager(acknowledgement => _ = connection.Write(MonitorProfile.AcknowledgementCharacteristic, acknowledgement, LECharacteristicWriteType.WithoutResponse));
            // Subscriptions are made before notifications are enabled and the command is written,
            // so no early packet is lost. Disposing them on return stops callbacks once the result
            // is taken.
            using var values = connection.ValueChanged.Subscribe(value =>
            {
                if (value.Characteristic == MonitorProfile.ControlCharacteristic && value.Value[0] == MonitorProfile.UplinkStart)
                {
                    // An uplink start clears any partly gathered data, and bytes 1 to 4 give the
                    // expected length. For example, 0x00 0x10 0x00 0x00 there expects 4096 bytes
                    // on a little-endian phone.
                    uplinkDataManager.Reset();
                    uplinkDataManager.ExpectedBytes = BitConverter.ToUInt32(value.Value, 1);
                    BluetoothAnalytics.LogBluetoothEvent(BluetoothAnalyticsDataServices.EVENT_BLUETOOTH_UPLINK_STARTED, uplinkDataManager.ExpectedBytes);
                    if (isSymptomMark)
                    {
                        UpdateSymptomMarkStatus(SymptomMarkStatus.Progressed);
                    }
                }
                else if (value.Characteristic == MonitorProfile.ControlCharacteristic && value.Value[0] == MonitorProfile.CommandFailed)
                {
                    // A failure reported on the control characteristic ends the session with null
                    // at once, without waiting for the timeout.
                    if (isSymptomMark)
                    {
                        UpdateSymptomMarkStatus(SymptomMarkStatus.Failed);
                    }

                    done.TrySetResult(null);
                }
                else if (value.Characteristic == MonitorProfile.UplinkCharacteristic && uplinkDataManager.AddUplinkData(value.Value) && uplinkDataManager.ReceivedBytes >= uplinkDataManager.ExpectedBytes)
                {
                    // The last acknowledgement tells the monitor that the uplink arrived whole.
                    _ = connection.Write(MonitorProfile.AcknowledgementCharacteristic, uplinkDataManager.AcknowledgementCommand, LECharacteristicWriteType.WithoutResponse);
                    // This is reached only when the manager accepted the packet and the received
                    // count has reached the length from the start packet.
                    done.TrySetResult(uplinkDataManager.AssembledUplinkData);
                    BluetoothAnalytics.LogBluetoothEvent(BluetoothAnalyticsDataServices.EVENT_BLUETOOTH_UPLINK_COMPLETED, (uint)uplinkDataManager.AssembledUplinkDataSize);
                }
            });
            using var disconnected = connection.Disconnected.Subscribe(_ =>
            {
                BluetoothAnalytics.LogBluetoothEvent(BluetoothAnalyticsDataServices.EVENT_DISCONNECTED);
                done.TrySetResult(null);
            });
            // The uplink characteristic uses indications when it supports them and notifications
            // otherwise; the control characteristic always gets indications.
            var indication = connection.GetProperties(MonitorProfile.UplinkCharacteristic).HasFlag(LECharacteristicProperties.Indicate) ? CccDescriptorValue.EnableIndicationValue : CccDescriptorValue.EnableNotificationValue;
            // Each step must succeed before the next one runs. The command write waits for the
            // monitor's write response, and any false result ends the method with null before the
            // wait.
            if (!await connection.WriteDescriptor(MonitorProfile.ControlCharacteristic, CccDescriptorValue.EnableIndicationValue)
                || !await connection.WriteDescriptor(MonitorProfile.UplinkCharacteristic, indication)
                || !await connection.Write(MonitorProfile.CommandCharacteristic, command, LECharacteristicWriteType.WithResponse))
            {
                return null;
            }

            // The monitor answers each packet in time, or the session times out.
            var received = -1L;
            // received starts at -1, so the first round always waits, and a round repeats only
            // when bytes arrived during the previous one. With 10 s: if 300 bytes came in the
            // first 10 s the loop waits again, and if the next 10 s bring none it stops and the
            // method returns null.
            while (!done.Task.IsCompleted && uplinkDataManager.ReceivedBytes != received)
            {
                received = uplinkDataManager.ReceivedBytes;
                // WhenAny does not throw when the delay is cancelled; the check on the next line
                // turns the cancel into an OperationCanceledException.
                await Task.WhenAny(done.Task, Task.Delay(ResponseTimeout, token));
                token.ThrowIfCancellationRequested();
            }

            // A completed task can still hold null, from a failure code or a disconnect.
            return done.Task.IsCompleted ? done.Task.Result : null;
        }

        private void UpdateSymptomMarkStatus(SymptomMarkStatus status)
        {
            Logger.Information("Symptom mark {Status}", status);
            // The status is stored before it is published, so a subscriber that reads
            // LatestSymptomMarkStatus inside OnNext sees the new value.
            LatestSymptomMarkStatus = status;
            SymptomMarkStatusUpdate.OnNext(status);
        }
    }
}
