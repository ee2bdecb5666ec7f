using System.Net;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text.Json.Nodes;
using LorbeVexPlugin;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.About;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Help;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Constants;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.Stubs.Host;
using Prisatix.MAUI;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The stand-in server with a patient who has an account and whose monitor is within the phone's
/// reach.
/// </summary>
public sealed class AnalyticsServer : IAsyncLifetime
{
    internal ServerFixture Server { get; private set; }

    public async Task InitializeAsync()
    {
        // One patient with a transmission one day ago and a confirmed, enrolled account. Its
        // credentials are the ones the sign-in test types.
        Server = await ServerFixture.StartAsync(
            $$"""[ { "PatientId": "P-1001", "DeviceSerialNumber": "{{MonitorServer.SerialNumber}}", "DeviceType": "Boston_Scientific_LINQII", "Transmissions": [ { "DaysAgo": 1 } ], "Account": { "Email": "ann@example.com", "Password": "Monitor2026", "EmailConfirmed": true, "Enrolled": true } } ]""");
    }

    public async Task DisposeAsync() => await Server.DisposeAsync();
}

/// <summary>
/// Performance timing, page analytics and the Bluetooth analytics, as the app started on the phone
/// does them.
/// </summary>
public class AnalyticsTests : IClassFixture<AnalyticsServer>
{
    private readonly AnalyticsServer _server;

    public AnalyticsTests(AnalyticsServer server)
    {
        _server = server;
    }

    private static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

    [Fact]
    public void TheSignInPageIsTimedFromItsAppearingToTheSignIn()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());
        SignUpSignInTests.ToSignIn(host);
        var agent = (PrisatixAgent)ApplicationContainer.Resolve<IPrisatix>();
        // Checking emptiness before signing in shows that the action found afterwards comes from
        // the sign-in and not from reaching the page.
        Assert.Empty(agent.CompletedActions);

        SignUpSignInTests.SignIn(host, "ann@example.com", "Monitor2026");

        Assert.Contains(agent.CompletedActions, action => action.Name == "SIGN_IN_PAGE_ACTION" && action.Duration > TimeSpan.Zero);
    }

    [Fact]
    public void EachScreenThatAppearsIsRecordedOnceAndHandedOnToThePlugin()
    {
        var host = StartSignedIn();
        var plugin = (PendoService)ApplicationContainer.Resolve<IPendoService>();
        var before = plugin.Screens.Count;

        TestApp.Run(host, () => Navigation.NavigateToAsync<AboutViewModel>(), 5);
        TestApp.Run(host, () => Navigation.NavigateToAsync<HelpViewModel>(), 5);
        // ShowMenu reports the drawer listener's state: it should be open after opening and closed
        // after closing.
        Assert.True(host.Loop.Run(() => ShowMenu(true)));
        Assert.False(host.Loop.Run(() => ShowMenu(false)));
        host.Back();
        host.Settle(5);

        // Expected order: About, Help, the menu, Help again when the menu closes, then About after
        // Back. Slicing strips the shared namespace prefix from the full view type names.
        Assert.Equal(new[] { "Views.About.AboutView", "Views.Help.HelpView", "Views.MasterMenuView", "Views.Help.HelpView", "Views.About.AboutView" },
            plugin.Screens.Skip(before).Select(screen => screen["Pelvitix.PellaRel.Application.Core.".Length..]));
        // Checks the whole list, not only the part after before, for the same screen recorded
        // twice in a row.
        Assert.DoesNotContain(plugin.Screens.Zip(plugin.Screens.Skip(1)), pair => pair.First == pair.Second);
    }

    [Fact]
    public async Task TheBluetoothEventsOfAManualTransmissionReachTheServersLogSink()
    {
        StartSignedIn();
        var monitor = SymptomMarkingTests.Monitor;
        var answered = monitor.TransmissionUplinkResponseReceived.FirstAsync().ToTask();
        monitor.InitiateManualTransmission();
        // Waits up to 20 seconds for the monitor's uplink response before looking at the logs.
        Assert.True(await answered.WaitAsync(TimeSpan.FromSeconds(20)));

        var logs = _server.Server.State.AnalyticsLogs;
        // The upload is asynchronous, so this polls up to 100 times at 100 ms, about 10 seconds,
        // for at least two event logs.
        for (var wait = 0; wait < 100 && logs.Count(log => (string)log["type"] == "event") < 2; wait++)
        {
            await Task.Delay(100);
        }

        Assert.Contains(logs, log => (string)log["type"] == "startSession");
        // The event's kind is read from its EventType typed property. Single throws if a log lacks
        // it or has it twice.
        var events = logs.Where(log => (string)log["type"] == "event").Select(log => ((JsonArray)log["typedProperties"]).Single(p => (string)p["name"] == "EventType")["value"].ToString());
        // TakeLast(2) because the queue is shared by every test on this fixture and may already
        // hold earlier events.
        Assert.Equal(new[] { BluetoothAnalyticsDataServices.EVENT_BLUETOOTH_UPLINK_STARTED, BluetoothAnalyticsDataServices.EVENT_BLUETOOTH_UPLINK_COMPLETED }, events.TakeLast(2));
    }

    /// <summary>
    /// Events go in batches of 50 after the session's header; a request is made three times at
    /// most: a batch that fails three times ends the upload and keeps its events for the next one.
    /// </summary>
    [Theory]
    [InlineData(new[] { HttpStatusCode.OK, HttpStatusCode.OK, HttpStatusCode.InternalServerError, HttpStatusCode.InternalServerError }, new[] { 1, 50, 50, 50, 50, 20 }, PostAnalyticsDataStatus.Success, 0)]
    [InlineData(new[] { HttpStatusCode.OK, HttpStatusCode.InternalServerError, HttpStatusCode.InternalServerError, HttpStatusCode.InternalServerError }, new[] { 1, 50, 50, 50 }, PostAnalyticsDataStatus.Failed, 120)]
    public void StoredEventsAreSentInBatchesOfFiftyWithThreeAttemptsEach(HttpStatusCode[] answers, int[] posted, PostAnalyticsDataStatus status, int kept)
    {
        TestApp.StartPhone(TestApp.NewFolder());
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.PellaRelB2B);
        repository.CreateDatabaseTable<BluetoothAnalyticsData>();
        for (var index = 0; index < 120; index++)
        {
            repository.AddEntry(new BluetoothAnalyticsData { EventType = BluetoothAnalyticsDataServices.EVENT_SCAN_START, EventTime = DateTime.UtcNow });
        }

        // With 120 stored events, the first case posts the header (OK) and batch one (OK). Batch
        // two fails twice and succeeds on its third try, because answers beyond the array are OK,
        // and the last 20 then go. The second case fails batch one three times, so nothing is
        // deleted and all 120 stay.
        var sink = new LogSink(answers);
        var upload = new PostAnalyticsOperation(sink, new BluetoothAnalyticsDataServices(repository));
        upload.PostBluetoothAnalyticsData();
        // Answers arrive through callbacks run on Task.Run, so this polls up to about 10 seconds
        // for a final status.
        for (var wait = 0; wait < 100 && upload.v_PostStatus is not (PostAnalyticsDataStatus.Success or PostAnalyticsDataStatus.Failed); wait++)
        {
            Thread.Sleep(100);
        }

        Assert.Equal(status, upload.v_PostStatus);
        Assert.Equal(posted, sink.Posted);
        Assert.Equal(kept, repository.GetCount<BluetoothAnalyticsData>());
        // Whether the upload succeeded or failed, no stored event may stay marked as in transit.
        Assert.DoesNotContain(repository.GetAllEntries<BluetoothAnalyticsData>(), entry => entry.InTransit);
    }

    /// <summary>
    /// Opens or closes the menu; whether the page analytics' drawer listener then has it open.
    /// </summary>
    private static bool ShowMenu(bool open)
    {
        // HideMenu takes "hide", so the flag is inverted.
        Navigation.HideMenu(!open);
        return AnalyticsUtility.FlyoutListener.IsDrawerOpen;
    }

    private PhoneHost StartSignedIn()
    {
        // The serial number is set on both the phone and the cartridge so that they match the
        // fixture patient's DeviceSerialNumber.
        Phone.MonitorSerialNumber = MonitorServer.SerialNumber;
        var cartridge = TestApp.Cartridge(DeviceType.Boston_Scientific_LINQII, "P-1001", _server.Server.Url);
        cartridge.DeviceSerialNumber = MonitorServer.SerialNumber;
        return TestApp.StartPhone(TestApp.NewFolder(), cartridge);
    }

    /// <summary>
    /// The log sink's answers to the requests in turn (then OK), and the number of logs each
    /// request carried.
    /// </summary>
    private sealed class LogSink(HttpStatusCode[] answers) : INetworkService
    {
        public List<int> Posted { get; } = new();

        public Task ExecuteAnonymousRequestFireAndWaitForCallBackAsync(ApiInfo apiInfo, ProviderAccessInfo providerAccessInfo, FireAndWaitCallInfo callInfo, Action<FireAndWaitCallResult> callback, object body)
        {
            // The answer is chosen by Posted.Count before the count grows, so the nth request gets
            // answers[n-1]; any request after the array runs out gets OK.
            var answer = Posted.Count < answers.Length ? answers[Posted.Count] : HttpStatusCode.OK;
            Posted.Add(((AllLogs)body).Logs.Length);
            // The callback runs on a thread-pool task, so the operation receives its answer
            // asynchronously.
            return Task.Run(() => callback(new FireAndWaitCallResult { CallInfo = callInfo, RawResult = new ApiRawResult { StatusCode = answer } }));
        }

        /// <summary>
        /// Only the fire-and-wait call is served; any other request method throws
        /// NotSupportedException.
        /// </summary>
        public Task<ApiRawResult> ExecuteAnonymousRequest(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body = null) => throw new NotSupportedException();

        public IObservable<ApiRawResult> ExecuteAnonymousRequestRx(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, CancellationToken? cancellationToken, object body, bool logResponse) => throw new NotSupportedException();

        public Task<ApiRawResult> ExecuteRequest(ProviderAccessInfo providerAccessInfo, HttpMethod method, string baseUrl, string apiUrl, object body = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    }
}
