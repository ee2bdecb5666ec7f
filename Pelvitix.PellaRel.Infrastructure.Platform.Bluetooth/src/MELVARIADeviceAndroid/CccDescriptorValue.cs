/*
 * Two-byte little-endian values for a Bluetooth Client Characteristic Configuration descriptor,
 * enabling notifications or indications or clearing both.
 */
namespace Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid
{
    public static class CccDescriptorValue
    {
        public static readonly byte[] EnableNotificationValue = { 0x01, 0x00 };
        public static readonly byte[] EnableIndicationValue = { 0x02, 0x00 };
        public static readonly byte[] DisableNotificationValue = { 0x00, 0x00 };
    }
}
