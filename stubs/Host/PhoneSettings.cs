// Stand-in for the phone's settings that the monitor's connection needs, and for the parts of the
// Android head that report them: the platform state service (what the Bluetooth adapter, the
// location services, battery optimisation and the permissions are), the system's permission prompts
// (answered as the setting is) and the settings pages the app opens (printed).
using Microsoft.Maui.ApplicationModel;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Pelvitix.Stubs.Monitor;

namespace Pelvitix.Stubs.Host;

/// <summary>
/// The phone's settings, kept in the data folder; a new phone has them all on, except its low
/// power and low data modes.
/// </summary>
public sealed class PhoneSettings
{
    public static readonly string[] Names = { "bluetooth", "bluetooth-permission", "location-permission", "location", "notifications", "battery-optimization", "low-power", "low-data", "network" };

    private readonly PhoneFile _file;

    public PhoneSettings(string file)
    {
        _file = new PhoneFile(file);
    }

    public bool IsOn(string name) => _file.Values.TryGetValue(name, out var value) ? value == "on" : name is not ("low-power" or "low-data");

    public void Set(string name, bool on)
    {
        _file.Values[name] = on ? "on" : "off";
        _file.Save();
    }

    /// <summary>
    /// Where the patient's monitor is: in range of the phone (a new phone's), out of range, or in
    /// range but failing the symptoms it is asked to record.
    /// </summary>
    public static readonly string[] MonitorStates = { "in-range", "out-of-range", "fails-recording" };

    public MonitorState MonitorState
    {
        get => (MonitorState)Array.IndexOf(MonitorStates, _file.Values.GetValueOrDefault("monitor", MonitorStates[0]));
        set
        {
            _file.Values["monitor"] = MonitorStates[(int)value];
            _file.Save();
        }
    }
}

/// <summary>
/// The Android head's platform state service: the permissions, the Bluetooth adapter, the location
/// services, battery optimisation and the power and data modes are the phone's settings. A
/// permission prompt and a battery optimisation request are answered as the setting is; the user
/// never asks to be asked again, so no rationale is shown.
/// </summary>
internal sealed class PhonePlatformState(PhoneSettings settings) : PlatformStateService
{
    public override async Task<PlatformStatus> PerformPlatformStateCheck()
    {
        var status = await base.PerformPlatformStateCheck();
        status.UpdateIsBluetoothEnabled(Flag("bluetooth"), RequestSettings);
        status.UpdateIsGlobalLocationEnabled(Flag("location"), RequestSettings);
        status.UpdateIsBatteryOptimizationIgnoreEnabled(Flag("battery-optimization"), OpenAppSettings);
        status.UpdateIsInLowPowerMode(Flag("low-power"));
        status.UpdateIsInLowDataMode(Flag("low-data"));
        return status;
    }

    public override Task RequestForBatteryOptimizationPermission(Action<bool> result)
    {
        Console.WriteLine("(the phone opens its battery optimisation settings for the app)");
        PlatformState.UpdateIsBatteryOptimizationIgnoreEnabled(Flag("battery-optimization"), OpenAppSettings);
        result?.Invoke(settings.IsOn("battery-optimization"));
        return Task.CompletedTask;
    }

    protected override Task<PermissionStatus> CheckPermissionAsync<TPermission>()
    {
        return Task.FromResult(settings.IsOn(SettingOf<TPermission>()) ? PermissionStatus.Granted : PermissionStatus.Denied);
    }

    protected override async Task<PermissionStatus> RequestPermissionAsync<TPermission>()
    {
        var answer = await CheckPermissionAsync<TPermission>();
        Console.WriteLine($"(the phone asks for the {SettingOf<TPermission>()}: {(answer == PermissionStatus.Granted ? "allowed" : "denied")})");
        return answer;
    }

    protected override bool ShouldShowRationale<TPermission>() => false;

    private PlatfomStatuses Flag(string name) => settings.IsOn(name) ? PlatfomStatuses.Enabled : PlatfomStatuses.Disabled;

    private static string SettingOf<TPermission>() => typeof(TPermission).Name switch
    {
        nameof(Permissions.Bluetooth) => "bluetooth-permission",
        nameof(Permissions.PostNotifications) => "notifications",
        _ => "location-permission",
    };
}

/// <summary>
/// Prints the settings page that the phone would open.
/// </summary>
internal sealed class PhoneLaunchHelper : ILaunchHelper
{
    public void LaunchSettings() => Console.WriteLine("(the phone opens its settings)");

    public void LaunchApplicationDetailSettings() => Console.WriteLine("(the phone opens the app's settings)");

    public void LaunchLocationSettings() => Console.WriteLine("(the phone opens its location settings)");
}
