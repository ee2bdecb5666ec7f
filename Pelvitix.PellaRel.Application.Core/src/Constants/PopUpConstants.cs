namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Keys of the Bluetooth and location popups; each value is the member's name.
    /// </summary>
    public static class PopUpConstants
    {
        public const string BluetoothDisabledImage = "BluetoothDisabledImage";

        public const string BluetoothDisabledLabelText = "BluetoothDisabledLabelText";

        public const string ContainBluetooth = "ContainBluetooth";

        public const string DevicesImage = "DevicesImage";

        public const string LocationDisabledImage = "LocationDisabledImage";

        public const string LocationDisabledLabelText = "LocationDisabledLabelText";

        public const string UpdateAllOn = "UpdateAllOn";
    }
}
