/*
 * An Android Binder holding the AndroidBluetoothManager passed at construction, so a local client
 * that receives this binder can reach that instance through GetService.
 */
using Android.OS;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.ServiceProviders
{
    public class BluetoothManagerBinder : Android.OS.Binder
    {
        private readonly AndroidBluetoothManager _bluetoothManager;
        public BluetoothManagerBinder(AndroidBluetoothManager service)
        {
            _bluetoothManager = service;
        }

        public AndroidBluetoothManager GetService()
        {
            return _bluetoothManager;
        }
    }
}
