/*
 * Enums naming the mobile operating system and the device form factor.
 */
namespace Pelvitix.PellaRel.Infrastructure.Common.Enums
{
    public enum MobilePlatform
    {
        Android,
        iOS,
    }

    public enum MobileDeviceType
    {
        Phone,
        Tablet,
    }
}
