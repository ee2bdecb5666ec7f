/*
 * Builds short log labels for Bluetooth objects from an object hash code, the device address and
 * an optional profile state.
 */
using Android.Bluetooth;

using System.Runtime.CompilerServices;

namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid
{
    /// <summary>
    /// Various extension methods.
    /// </summary>
    public static class AndroidBluetoothExtensions
    {
        #region Extensions

        public static string ToPrivacyString(this BluetoothDevice device, Android.Bluetooth.ProfileState? state)
        {
            // When state is null the label ends in "(Gatt:)".
            return $@"{device.GetHashCode()}[{device.Address}](Gatt:{state?.ToString() ?? ""})";
        }

        public static string ToPrivacyString(this BluetoothGatt gatt, Android.Bluetooth.ProfileState? state)
        {
            // The hash comes from the gatt object, not the device, so the two overloads give
            // different numbers for one device.
            return $@"{gatt.GetHashCode()}[{gatt.Device.Address}](Gatt:{state?.ToString() ?? ""})";
        }

        #endregion
    }
}
