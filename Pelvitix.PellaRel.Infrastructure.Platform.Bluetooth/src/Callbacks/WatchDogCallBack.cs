/*
 * Shuts down GATT connections whenever their state changes. Each event is logged, and a successful
 * connecting or connected state is disconnected at once. A non-null GATT handle is then closed,
 * and a null one is reported to analytics instead.
 */
using Android.Bluetooth;

using Serilog;
using Pelvitix.PellaRel.Infrastructure.Common;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.Callbacks
{
    public class WatchDogCallBack : BluetoothGattCallback
    {
        /// <summary>
        /// As an expression-bodied static property, this builds a new contextual logger on every
        /// access.
        /// </summary>
        protected static ILogger Logger => Log.Logger.ForContext(nameof(WatchDogCallBack), Tools.Hash(__LOGGING__), false);

        public WatchDogCallBack() : base()
        {

        }

        public override void OnConnectionStateChange(BluetoothGatt gatt, [Android.Runtime.GeneratedEnum] GattStatus status, [Android.Runtime.GeneratedEnum] ProfileState newState)
        {
            Logger.Information("WatchDogCallBack.OnConnectionStateChange - status {p1} newState {p2}", status, newState);
            if (status == GattStatus.Success)
            {
                if (newState == ProfileState.Connecting || newState == ProfileState.Connected)
                {
                    gatt.Disconnect();
                }
            }

            // Close runs whatever the status or new state, so the handle is released even after a
            // failed change.
            if(gatt != null)
            {
                gatt.Close();
            }
            else
            {
                PellaRelAnalytics.TrackBluetoothNullReferenceEvent(nameof(BluetoothGatt));
            }
        }
    }
}
