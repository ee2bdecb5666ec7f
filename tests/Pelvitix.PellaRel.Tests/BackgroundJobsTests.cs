/*
 * Runs the phone's scheduled background jobs against one signed-in host that BackgroundJobsApp
 * shares across all the tests. It checks what each job changes: the dashboard tiles after the
 * feature configuration download, the inbox count after the messages download, and what the log
 * upload sends. Jobs are started by name through Phone.Jobs, and the host is settled before the
 * screen is read. Because the host is shared, a test that leaves the main tabs goes back before it
 * ends.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.BackgroundTask;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.Stubs.Host;
using static Pelvitix.PellaRel.Tests.MessagesAndEducationTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The signed-in patient's phone, whose scheduler has the app's background jobs.
/// </summary>
public sealed class BackgroundJobsApp : IAsyncLifetime
{
    /// <summary>
    /// Builds a feature configuration whose dashboard lists the given tiles in order. DisplayIndex
    /// counts from 1, and each text key is "tile_" plus the tile id, which is what Tiles reads back
    /// from the screen.
    /// </summary>
    internal static string Configuration(params string[] tiles) => $$"""
        { "NavigationItems": { "ItemsVersion": "1", "MenuItems": [],
            "DashboardItems": [ {{string.Join(",", tiles.Select((tile, index) => $"{{ \"ID\": \"{tile}\", \"DisplayIndex\": {index + 1}, \"TextKey\": \"tile_{tile}\", \"IconPath\": \"{tile}.png\" }}"))}} ] } }
        """;

    internal ServerFixture Server { get; private set; }

    public PhoneHost Host { get; private set; }

    public async Task InitializeAsync()
    {
        // The server starts with two tiles, which the configuration download test expects to see
        // before it replaces them.
        Server = await ServerFixture.StartAsync(PatientData.Patient(), ("featureconfiguration.json", Configuration("SendATransmission", "VitalSigns")));
        Host = await MainScreenTests.StartSignedInAsync(Server, TestApp.NewFolder());
    }

    public async Task DisposeAsync() => await Server.DisposeAsync();
}

/// <summary>
/// The background jobs that the phone's scheduler runs through the shared code: the feature
/// configuration download, the messages download, the log upload and the background fetch.
/// </summary>
public class BackgroundJobsTests : IClassFixture<BackgroundJobsApp>
{
    private static readonly HttpClient s_Http = new();

    private readonly BackgroundJobsApp _app;

    public BackgroundJobsTests(BackgroundJobsApp app)
    {
        _app = app;
    }

    private PhoneHost Host => _app.Host;

    /// <summary>
    /// Takes each screen line that holds a label starting with tile_ and returns the text between
    /// its first pair of quotes, in screen order.
    /// </summary>
    private static string[] Tiles(PhoneHost host) => Lines(host).Where(line => line.Contains("Label \"tile_")).Select(line => line.Split('"')[1]).ToArray();

    private void RunJob(string name)
    {
        // The assertion fails if the scheduler does not run the named job. The host is then
        // settled so the screen is read after the job's work.
        Assert.True(Phone.Jobs.RunNow(name));
        Host.Settle();
    }

    [Fact]
    public async Task TheFeatureConfigurationDownloadBringsTheServersNewTilesTheSameDay()
    {
        Tap(Host, "Tab DashboardPage");
        Assert.Equal(new[] { "tile_SendATransmission", "tile_VitalSigns" }, Tiles(Host));

        (await s_Http.PutAsync(_app.Server.Url + "featureconfiguration", new StringContent(BackgroundJobsApp.Configuration("VitalSigns", "SymptomJournal", "Messages"), System.Text.Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
        // The server's configuration was just replaced through its PUT endpoint; running the
        // featureflex job brings it down the same day.
        RunJob("featureflex");
        // Leaving the dashboard and coming back rebuilds its tiles from the new configuration.
        Tap(Host, "Tab HomePage");
        Tap(Host, "Tab DashboardPage");

        Assert.Equal(new[] { "tile_VitalSigns", "tile_SymptomJournal", "tile_Messages" }, Tiles(Host));
    }

    [Fact]
    public async Task TheMessagesDownloadBringsANewMessageIntoTheInboxCount()
    {
        TestApp.Run(Host, () => ViewModelLocator.Resolve<INavigationService>().NavigateToAsync<MessagesInboxViewModel>());
        var count = ((MessagesInboxViewModel)Host.CurrentViewModel).UnreadMessageCount;
        Assert.Contains($"Label \"{count}\" (UnreadMessageCount)", Host.Screen());

        // A fresh id keeps this message from matching one already in the shared inbox, so the
        // count must rise by exactly one.
        var message = JsonNode.Parse(PatientData.MLifeMessage(Guid.NewGuid().ToString(), 0, "Unread", "Background")).AsObject();
        message.Remove("DaysAgo");
        (await s_Http.PostAsJsonAsync(_app.Server.Url + "messageboxes/MB-7/messages?tenantId=T-7", message)).EnsureSuccessStatusCode();
        RunJob("messages");

        Assert.Contains($"Label \"{count + 1}\" (UnreadMessageCount)", Host.Screen());
        // Back leaves the inbox so the next test on the shared host starts from the main tabs.
        Host.Back();
        Host.Settle();
    }

    [Fact]
    public void TheLogUploadSendsWhatTheLogGainedSinceTheLastUploadAndMovesTheUploadTime()
    {
        var log = Path.Combine(FileSystem.AppDataDirectory, "app.log");
        File.AppendAllText(log, "first line\nsecond line\n");
        var uploader = ViewModelLocator.Resolve<ILogUploader>();
        // The upload time before the job is kept to show that the job moves it forward.
        var before = uploader.GetLastUploadedLogTime();

        RunJob("logupload");

        Assert.True(uploader.GetLastUploadedLogTime() > before);
        Assert.Equal(new[] { "first line", "second line" }, SentLines());

        // A line being written waits for the next upload; what was sent is not sent again.
        File.AppendAllText(log, "third line\nfourth");
        RunJob("logupload");
        Assert.Equal(new[] { "first line", "second line", "third line" }, SentLines());
    }

    /// <summary>
    /// The phone's scheduler counts from the universal time, as the Android head does: the first
    /// upload is due at once in every time zone.
    /// </summary>
    [Fact]
    public void TheFirstLogUploadIsDueFromTheUniversalTime()
    {
        // ApplicationService is built with only the state events and the recorder. Scheduling the
        // workers must record a log upload date in universal time that is no more than a minute
        // old.
        var scheduler = new LogUploadDateRecorder();
        new ApplicationService(null, null, new PlatformStateEvents(), scheduler).ScheduleBackgroundExecutionWorkers();
        Assert.Equal(DateTimeKind.Utc, scheduler.LogUploadDate.Kind);
        Assert.InRange(DateTime.UtcNow - scheduler.LogUploadDate, TimeSpan.Zero, TimeSpan.FromMinutes(1));
    }

    /// <summary>
    /// A scheduler that keeps the date given for the log upload and ignores every other schedule
    /// and cancel call.
    /// </summary>
    private sealed class LogUploadDateRecorder : IBackgroundTaskSchedulerService
    {
        public DateTime LogUploadDate { get; private set; }

        public void ScheduleLogUploadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) => LogUploadDate = earliestDate;

        public void ScheduleMessagesDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) { }

        public void ScheduleFlexDownloadTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) { }

        public void ScheduleBackgroundFetchTask(DateTime earliestDate, bool shouldReplaceExisting, Action<bool> completion) { }

        public void CancelNotificationDownloadTask() { }

        public void CancelLogUploadTask() { }

        public void CancelFlexDownloadTask() { }

        public void CancelBackgroundFetchTask() { }

        public void CancelAllScheduledTask() { }
    }

    /// <summary>
    /// Reads back the analytics log entries named app.log that the server received. It takes the
    /// value of each entry's first typed property, so each sent line appears once, in order.
    /// </summary>
    private string[] SentLines() => _app.Server.State.AnalyticsLogs.Where(entry => (string)entry["name"] == "app.log").Select(entry => (string)entry["typedProperties"][0]["value"]).ToArray();
}
