using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Builder;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.Stubs.Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The app as the phone runs it: the phone stand-in with a data folder of its own, and the
/// services registered as the app registers them.
/// </summary>
internal static class TestApp
{
    private static readonly Lazy<string> s_phoneFolder = new(() =>
    {
        var folder = NewFolder();
        Phone.Install(folder);
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new KeyValueStorage(), typeof(IKeyValueStorage));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new NetworkService(), typeof(INetworkService));
        ApplicationContainer.RegisterTypeAsSingleInstance(() => new CareLinkGateways(ApplicationContainer.Resolve<INetworkService>()), typeof(ICareLinkGateways));
        return folder;
    });

    public static void Start() => _ = s_phoneFolder.Value;

    /// <summary>
    /// A repository factory whose databases no other test uses.
    /// </summary>
    public static IRepositoryFactory NewRepositoryFactory()
    {
        Start();
        return new RepositoryFactory(NewFolder());
    }

    public static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "pellarel-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Starts the app on a phone whose storage is the folder, with the cartridge's patient signed in
    /// when there is one, and lets the launch finish.
    /// </summary>
    public static PhoneHost StartPhone(string folder, CareLinkCartridge cartridge = null)
    {
        var host = PhoneHost.Start(folder);
        if (cartridge != null)
        {
            CartridgeRepository.SaveCarelinkCartridgeToRepository(cartridge);
        }

        host.StartLoading();
        host.Settle();
        return host;
    }

    /// <summary>
    /// Runs the work on the phone's main loop, then lets the app finish what it started.
    /// </summary>
    public static void Run(PhoneHost host, Func<Task> work, double settleSeconds = 15)
    {
        host.Loop.Run(work).GetAwaiter().GetResult();
        host.Settle(settleSeconds);
    }

    public static CareLinkIdentity Patient(string patientId, string serverUrl) => new() { PatientId = patientId, AccessToken = "token-" + patientId, MLifeBaseUrl = serverUrl };

    /// <summary>
    /// The cartridge that a sign-in of the server's patient saves.
    /// </summary>
    public static CareLinkCartridge Cartridge(DeviceType deviceType, string patientId, string serverUrl) => new() { DeviceType = deviceType, DeviceCommunicationId = Guid.NewGuid(), CareLinkIdentity = Patient(patientId, serverUrl) };
}

/// <summary>
/// The stand-in server on a loopback port, loaded with the test's data files; the app's setting
/// points at it.
/// </summary>
internal sealed class ServerFixture : IAsyncDisposable
{
    private static readonly Dictionary<string, string> s_emptyData = new()
    {
        ["education.json"] = "{}",
        ["notifications.json"] = "[]",
        ["allowedlist.json"] = "{\"SupportedDevices\":[]}",
        ["featureconfiguration.json"] = "{}",
        ["patients.json"] = "[]",
        ["version.json"] = "{}",
    };

    private readonly WebApplication _app;

    private ServerFixture(WebApplication app, string url)
    {
        _app = app;
        Url = url;
    }

    public string Url { get; }

    public Pelvitix.Stubs.Server.ServerState State => _app.Services.GetRequiredService<Pelvitix.Stubs.Server.ServerState>();

    public static async Task<ServerFixture> StartAsync(params (string File, string Json)[] data)
    {
        TestApp.Start();
        var folder = TestApp.NewFolder();
        foreach (var file in s_emptyData.Keys)
        {
            var json = data.Where(d => d.File == file).Select(d => d.Json).DefaultIfEmpty(s_emptyData[file]).First();
            File.WriteAllText(Path.Combine(folder, file), json);
        }

        var app = Pelvitix.Stubs.Server.StandInServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", folder });
        await app.StartAsync();
        var url = Pelvitix.Stubs.Server.StandInServer.Address(app);
        PellaRelEnvironmentConfig.Current = PellaRelEnvironmentConfig.ForServer(url);
        return new ServerFixture(app, url);
    }

    /// <summary>
    /// The server of a phone that starts: StartedApp's version and allowed phones, the patients,
    /// and the other data files.
    /// </summary>
    public static Task<ServerFixture> StartAsync(string patients, params (string File, string Json)[] data) =>
        StartAsync(new[] { ("version.json", StartedApp.Version), ("allowedlist.json", StartedApp.AllowedList), ("patients.json", patients) }.Concat(data).ToArray());

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync();
        await _app.DisposeAsync();
    }
}
