using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Infrastructure.Common.Configuration
{
    /// <summary>
    /// What the feature configuration is asked for: the patient's device type and the country,
    /// app version and OS version of the phone.
    /// </summary>
    public class FlexConfigurationParameters
    {
        public FlexConfigurationParameters()
        {
        }

        public FlexConfigurationParameters(DeviceType deviceType, string countryCode, string applicationVersion, string operatingSystemVersion)
        {
            DeviceType = deviceType;
            CountryCode = countryCode;
            ApplicationVersion = applicationVersion;
            OperatingSystemVersion = operatingSystemVersion;
        }

        public DeviceType DeviceType { get; set; }

        public string CountryCode { get; set; }

        public string ApplicationVersion { get; set; }

        public string OperatingSystemVersion { get; set; }
    }

    /// <summary>
    /// Bluetooth setup that the feature configuration hands to the app at start.
    /// </summary>
    public class BluetoothSetting
    {
    }
}
