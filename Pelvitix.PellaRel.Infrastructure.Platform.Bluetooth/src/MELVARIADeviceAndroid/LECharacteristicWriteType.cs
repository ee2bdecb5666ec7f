namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid
{
    public enum LECharacteristicWriteType
    {
        /// <summary>The characteristic write is performed with response from the device.</summary>
        WithResponse,
        /// <summary>The characteristic write is performed without response from the device.</summary>
        WithoutResponse,
    }
}
