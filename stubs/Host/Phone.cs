// Stand-in for the device services of an Android phone: MAUI Essentials' services are set through
// their internal setters (the way a platform head provides them), and what the phone keeps lives
// in a folder of this machine.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text.Json;

namespace Pelvitix.Stubs.Host;

public static class Phone
{
    /// <summary>
    /// Installs the phone's device services; what the app stores goes into the data folder.
    /// </summary>
    public static void Install(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        Set(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(dataFolder));
        Set(typeof(SecureStorage), "SetDefault", new PhoneSecureStorage(Path.Combine(dataFolder, "securestorage.json")));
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
    private readonly string _file;
    private readonly ConcurrentDictionary<string, string> _values;

    public PhoneSecureStorage(string file)
    {
        _file = file;
        _values = File.Exists(file)
            ? new ConcurrentDictionary<string, string>(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)))
            : new ConcurrentDictionary<string, string>();
    }

    public Task<string> GetAsync(string key) => Task.FromResult(_values.TryGetValue(key, out var value) ? value : null);

    public Task SetAsync(string key, string value)
    {
        _values[key] = value;
        Save();
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var removed = _values.TryRemove(key, out _);
        Save();
        return removed;
    }

    public void RemoveAll()
    {
        _values.Clear();
        Save();
    }

    private void Save()
    {
        lock (_values)
        {
            File.WriteAllText(_file, JsonSerializer.Serialize(_values));
        }
    }
}
