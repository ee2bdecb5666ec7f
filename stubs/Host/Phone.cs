// Stand-in for the device services of an Android phone: MAUI Essentials' services are set through
// their internal setters (the way a platform head provides them), and what the phone keeps lives
// in a folder of this machine. The phone reports itself as an Android phone; its network and the
// settings the app checks are its settings (PhoneSettings), and what it would open in another app,
// its settings or the browser, or share, is printed.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Pelvitix.PellaRel.Application.Core.Services.BackgroundTask;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Interface;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.Stubs.Monitor;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using DependencyService = Microsoft.Maui.Controls.DependencyService;

namespace Pelvitix.Stubs.Host;

public static class Phone
{
    /// <summary>
    /// The settings of the phone last installed.
    /// </summary>
    public static PhoneSettings Settings { get; private set; }

    /// <summary>
    /// The serial number of the patient's implanted monitor: that of the stand-in server's patient
    /// alex.morgan@example.com unless set before the phone is installed.
    /// </summary>
    public static string MonitorSerialNumber { get; set; } = "RLA123456A";

    public static ImplantedMonitor Monitor { get; private set; }

    /// <summary>
    /// The Android head's job scheduler, which runs the app's background jobs.
    /// </summary>
    public static PhoneJobScheduler Jobs { get; private set; }

    /// <summary>
    /// Installs the phone's device services; what the app stores goes into the data folder.
    /// </summary>
    public static void Install(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        Settings = new PhoneSettings(Path.Combine(dataFolder, "settings.json"));
        Set(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(dataFolder));
        Set(typeof(SecureStorage), "SetDefault", new PhoneSecureStorage(Path.Combine(dataFolder, "securestorage.json")));
        Set(typeof(Preferences), "SetDefault", new PhonePreferences(Path.Combine(dataFolder, "preferences.json")));
        Set(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        Set(typeof(AppInfo), "SetCurrent", new PhoneAppInfo());
        Set(typeof(Connectivity), "SetCurrent", new PhoneConnectivity(Settings));
        Set(typeof(Launcher), "SetDefault", new PhoneLauncher());
        Set(typeof(Browser), "SetDefault", new PhoneLauncher());
        Set(typeof(Share), "SetDefault", new PhoneShare());
        Set(typeof(DeviceDisplay), "SetCurrent", new PhoneDisplay());
        DependencyService.RegisterSingleton<ISafeAreaHelper>(new PhoneScreen());
        DependencyService.RegisterSingleton<IViewLocationFetcher>(new PhoneScreen());
        if (string.IsNullOrEmpty(CultureInfo.CurrentCulture.Name))
        {
            // A phone always has a locale; a machine without one gives the phone English (US).
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        }
        DependencyService.Register<IKeyboardHelper, PhoneKeyboard>();
        DependencyService.RegisterSingleton<ILaunchHelper>(new PhoneLaunchHelper());
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new PhonePlatformState(Settings), typeof(IPlatformStateService));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new PhoneScreen(), typeof(IViewHelper));
        Jobs?.CancelAllScheduledTask();
        Jobs = new PhoneJobScheduler();
        ApplicationContainer.RegisterTypeAsSingleInstance(() => Jobs, typeof(IBackgroundTaskSchedulerService));
        Set(typeof(Battery), "SetDefault", new PhoneBattery(Settings));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new PhoneAnalyticsInformation(), typeof(IAppCenterDeviceInfo));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new PhoneAnalyticsInformation(), typeof(IAnalyticInformation));
        // The Android head's Bluetooth scanner and manager: the monitor is within their reach.
        Monitor = new ImplantedMonitor(MonitorSerialNumber) { State = Settings.MonitorState };
        var bluetooth = new PhoneBluetooth(Monitor, () => Settings.IsOn("bluetooth"));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => bluetooth, typeof(IScanner));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => bluetooth, typeof(IBluetoothManager));
    }

    /// <summary>
    /// The phone's UI thread is the loop.
    /// </summary>
    public static void UseMainThread(MainLoop loop)
    {
        Microsoft.Maui.Dispatching.DispatcherProvider.SetCurrent(loop);
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            .Invoke(null, new object[] { (Func<bool>)(() => !loop.IsDispatchRequired), (Action<Action>)(action => loop.Dispatch(action)) });
    }

    private static void Set(Type essentials, string setter, object implementation)
    {
        essentials.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new[] { implementation });
    }
}

internal class PhoneFileSystem : IFileSystem
{
    private readonly string _dataFolder;

    public PhoneFileSystem(string dataFolder)
    {
        _dataFolder = dataFolder;
        Directory.CreateDirectory(CacheDirectory);
    }

    public string CacheDirectory => Path.Combine(_dataFolder, "cache");

    public string AppDataDirectory => _dataFolder;

    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

/// <summary>
/// A key-value store kept in a JSON file, as the phone's keystore would keep it.
/// </summary>
internal class PhoneSecureStorage : ISecureStorage
{
    private readonly PhoneFile _file;

    public PhoneSecureStorage(string file)
    {
        _file = new PhoneFile(file);
    }

    public Task<string> GetAsync(string key) => Task.FromResult(_file.Values.TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        _file.Values[key] = value;
        _file.Save();
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var removed = _file.Values.TryRemove(key, out _);
        _file.Save();
        return removed;
    }

    public void RemoveAll()
    {
        _file.Values.Clear();
        _file.Save();
    }
}

/// <summary>
/// Text values kept in a JSON file of the phone's data folder.
/// </summary>
internal sealed class PhoneFile
{
    private readonly string _path;

    public PhoneFile(string path)
    {
        _path = path;
        Values = File.Exists(path)
            ? new ConcurrentDictionary<string, string>(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
            : new ConcurrentDictionary<string, string>();
    }

    public ConcurrentDictionary<string, string> Values { get; }

    public void Save()
    {
        lock (Values)
        {
            File.WriteAllText(_path, JsonSerializer.Serialize(Values));
        }
    }
}

internal class PhoneDeviceInfo : IDeviceInfo
{
    public string Model => "Pixel 8";

    public string Manufacturer => "Google";

    public string Name => "Pixel 8";

    public string VersionString => "14";

    public Version Version => new(14, 0);

    public DevicePlatform Platform => DevicePlatform.Android;

    public DeviceIdiom Idiom => DeviceIdiom.Phone;

    public DeviceType DeviceType => DeviceType.Physical;
}

/// <summary>
/// The phone's screen: its status bar is 24 units high.
/// </summary>
internal class PhoneAppInfo : IAppInfo
{
    public string PackageName => "com.pelvitix.pellarel";

    public string Name => "PellaRel";

    public string VersionString => "1.0.0";

    public Version Version => new(1, 0, 0);

    public string BuildString => "1";

    public AppTheme RequestedTheme => AppTheme.Light;

    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;

    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;

    public void ShowSettingsUI() => Console.WriteLine("(the phone opens the app's settings)");
}

internal class PhoneConnectivity(PhoneSettings settings) : IConnectivity
{
    public IEnumerable<ConnectionProfile> ConnectionProfiles => settings.IsOn("network") ? new[] { ConnectionProfile.WiFi } : Array.Empty<ConnectionProfile>();

    public NetworkAccess NetworkAccess => settings.IsOn("network") ? NetworkAccess.Internet : NetworkAccess.None;

    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
    {
        add { }
        remove { }
    }
}

/// <summary>
/// The console shows no keyboard, so there is none to hide.
/// </summary>
internal class PhoneKeyboard : IKeyboardHelper
{
    public void HideKeyboard()
    {
    }
}

internal class PhoneLauncher : ILauncher, IBrowser
{
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri) => Open(uri.ToString());

    public Task<bool> OpenAsync(OpenFileRequest request) => Open(request.File?.FullPath);

    public Task<bool> TryOpenAsync(Uri uri) => Open(uri.ToString());

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Open(uri.ToString());

    private static Task<bool> Open(string target)
    {
        Console.WriteLine($"(the phone opens {target})");
        return Task.FromResult(true);
    }
}

/// <summary>
/// The app's preferences, kept in a JSON file per shared name, as the phone keeps them.
/// </summary>
internal class PhonePreferences : IPreferences
{
    private readonly PhoneFile _file;

    public PhonePreferences(string file)
    {
        _file = new PhoneFile(file);
    }

    public bool ContainsKey(string key, string sharedName = null) => _file.Values.ContainsKey(Key(key, sharedName));

    public void Remove(string key, string sharedName = null)
    {
        _file.Values.TryRemove(Key(key, sharedName), out _);
        _file.Save();
    }

    public void Clear(string sharedName = null)
    {
        foreach (var key in _file.Values.Keys.Where(key => key.StartsWith((sharedName ?? string.Empty) + "/", StringComparison.Ordinal)))
        {
            _file.Values.TryRemove(key, out _);
        }

        _file.Save();
    }

    public void Set<T>(string key, T value, string sharedName = null)
    {
        _file.Values[Key(key, sharedName)] = JsonSerializer.Serialize(value);
        _file.Save();
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        return _file.Values.TryGetValue(Key(key, sharedName), out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;
    }

    private static string Key(string key, string sharedName) => (sharedName ?? string.Empty) + "/" + key;
}

/// <summary>
/// The phone's share sheet: what would be shared is printed.
/// </summary>
internal class PhoneShare : IShare
{
    public Task RequestAsync(ShareTextRequest request) => Print(request.Title, request.Text ?? request.Uri);

    public Task RequestAsync(ShareFileRequest request) => Print(request.Title, request.File?.FullPath);

    public Task RequestAsync(ShareMultipleFilesRequest request) => Print(request.Title, string.Join(", ", request.Files.Select(file => file.FullPath)));

    private static Task Print(string title, string content)
    {
        Console.WriteLine($"(the phone shares{(string.IsNullOrEmpty(title) ? string.Empty : " \"" + title + "\"")}: {content})");
        return Task.CompletedTask;
    }
}

/// <summary>
/// The screen of a Pixel 8: 1080 by 2400 pixels at density 2.625.
/// </summary>
internal class PhoneDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }

    public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 120);

    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged
    {
        add { }
        remove { }
    }
}

/// <summary>
/// Where views are on the phone's screen: the screen has no notch to keep clear of, and a view's
/// place in another is the sum of the places of the views between them.
/// </summary>
internal class PhoneScreen : ISafeAreaHelper, IViewLocationFetcher, IViewHelper
{
    public Point? GetCoordinates(VisualElement view)
    {
        var rectangle = GetCoordinates(view, null);
        return new Point(rectangle.X, rectangle.Y);
    }

    /// <summary>
    /// The status bar, 24 units high.
    /// </summary>
    public Thickness GetSafeArea() => new(0, 24, 0, 0);

    public System.Drawing.RectangleF GetCoordinates(VisualElement element, VisualElement parentElement, bool inPixels = false)
    {
        var density = inPixels ? (float)DeviceDisplay.Current.MainDisplayInfo.Density : 1f;
        double x = 0, y = 0;
        for (var view = element; view != null && view != parentElement; view = view.Parent as VisualElement)
        {
            x += view.X;
            y += view.Y;
        }

        return new System.Drawing.RectangleF((float)x * density, (float)y * density, (float)element.Width * density, (float)element.Height * density);
    }
}
