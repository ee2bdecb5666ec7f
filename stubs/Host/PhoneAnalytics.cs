// The Android head's analytics device information (its App Center device record and install id)
// and the phone's battery, which the Bluetooth analytics read; the install id is kept in the
// phone's preferences.
using System.Globalization;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Interface;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;

namespace Pelvitix.Stubs.Host;

internal class PhoneAnalyticsInformation : IAppCenterDeviceInfo, IAnalyticInformation
{
    public AppCenterDevice GetAppCenterDeviceInfo() => new()
    {
        SdkName = "appcenter.android",
        Model = DeviceInfo.Model,
        OemName = DeviceInfo.Manufacturer,
        OsName = "Android",
        OsVersion = DeviceInfo.VersionString,
        Locale = CultureInfo.CurrentCulture.Name,
        TimeZoneOffset = (int)DateTimeOffset.Now.Offset.TotalMinutes,
        AppVersion = AppInfo.VersionString,
        AppBuild = AppInfo.BuildString,
        AppNameSpace = AppInfo.PackageName,
    };

    /// <summary>
    /// The phone has no App Center key.
    /// </summary>
    public string GetAppSecret() => string.Empty;

    public string GetInstallId() => GetMobileInstallationId().ToString();

    public Guid GetMobileInstallationId()
    {
        if (!Guid.TryParse(Preferences.Default.Get("InstallID", string.Empty), out var installId))
        {
            installId = Guid.NewGuid();
            Preferences.Default.Set("InstallID", installId.ToString());
        }

        return installId;
    }
}

/// <summary>
/// A charged battery, saving energy when the phone's low-power mode is on.
/// </summary>
internal class PhoneBattery(PhoneSettings settings) : IBattery
{
    public double ChargeLevel => 1.0;

    public BatteryState State => BatteryState.Full;

    public BatteryPowerSource PowerSource => BatteryPowerSource.AC;

    public EnergySaverStatus EnergySaverStatus => settings.IsOn("low-power") ? EnergySaverStatus.On : EnergySaverStatus.Off;

    public event EventHandler<BatteryInfoChangedEventArgs> BatteryInfoChanged { add { } remove { } }

    public event EventHandler<EnergySaverStatusChangedEventArgs> EnergySaverStatusChanged { add { } remove { } }
}
