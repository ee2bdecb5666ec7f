/*
 * Tests symptom marking and manual transmission against a monitor that the phone host simulates.
 * The class fixture's server holds three patients with monitors and serves the questionnaire read
 * from the test data folder. Each UI test starts a phone in a new folder with a cartridge for one
 * patient. When asked, it also makes the phone primary and downloads the questionnaire. It then
 * drives the screens by their text and waits with Until for monitor work that runs off the loop.
 * Results are checked in the app's records, the host monitor's commands, and the server's
 * transmissions and marks read over HTTP. The last tests drive the monitor object and the uplink
 * reassembly class directly.
 */
using System.Net.Http.Json;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Base;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Enums;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.Bluetooth.Droid.MELVARIADeviceAndroid;
using Pelvitix.Stubs.Host;
using static Pelvitix.PellaRel.Tests.SymptomJournalTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The stand-in server with a patient whose monitor marks symptoms, and the symptom questionnaire
/// of the server's data.
/// </summary>
public sealed class MonitorServer : IAsyncLifetime
{
    public const string SerialNumber = "RLA123456A";

    /// <summary>
    /// The monitor of a patient who missed a transmission.
    /// </summary>
    public const string OtherSerialNumber = "RLA234567B";

    internal ServerFixture Server { get; private set; }

    public async Task InitializeAsync()
    {
        // The questionnaire comes from data/featureconfiguration.json under the test binaries'
        // folder and is served under the same file name.
        var questionnaire = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "featureconfiguration.json"));
        // P-1001 transmitted a day ago and P-1002 nine days ago. P-1003 is used where its marks
        // must be counted apart from the other tests.
        Server = await ServerFixture.StartAsync(
            $$"""[ { "PatientId": "P-1001", "DeviceSerialNumber": "{{SerialNumber}}", "DeviceType": "Boston_Scientific_LINQII", "Transmissions": [ { "DaysAgo": 1 } ] }, { "PatientId": "P-1002", "DeviceSerialNumber": "{{OtherSerialNumber}}", "DeviceType": "Boston_Scientific_LINQII", "Transmissions": [ { "DaysAgo": 9 } ] }, { "PatientId": "P-1003", "DeviceSerialNumber": "RLA345678C", "DeviceType": "Boston_Scientific_LINQII", "Transmissions": [ { "DaysAgo": 1 } ] } ]""",
            ("featureconfiguration.json", questionnaire));
    }

    public async Task DisposeAsync() => await Server.DisposeAsync();
}

/// <summary>
/// The primary phone, symptom recording on the monitor and manual transmission: each test starts
/// the app on a phone of its own with a signed-in patient whose monitor is within the phone's
/// reach, and opens the screens as Settings and the dashboard would.
/// </summary>
public class SymptomMarkingTests : IClassFixture<MonitorServer>
{
    /// <summary>
    /// Symptom rows and the next and back buttons are matched by element kind, so the occurrence
    /// number picks which one.
    /// </summary>
    private const string Symptom = "Grid (tap)";
    private const string NextButton = "Button";

    private readonly MonitorServer _server;

    public SymptomMarkingTests(MonitorServer server)
    {
        _server = server;
    }

    private static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

    private static IPopUpService PopUps => ViewModelLocator.Resolve<IPopUpService>();

    /// <summary>
    /// Resolved afresh on each access from the signed-in user's saved cartridge, through its device
    /// communication id.
    /// </summary>
    internal static LinqIIDeviceMonitor Monitor => ViewModelLocator.Resolve<ISymptomMarkingCommon>().GetDeviceMotitorByDeviceCommunicationId(ViewModelLocator.Resolve<IPellaRelUser>().CheckAndNotifyIfUserHasAnySavedCartridge().DeviceCommunicationId);

    [Fact]
    public async Task WithoutNetworkThePhoneStaysNotPrimaryThenConfirmingMakesItPrimaryWithTheQuestionnaire()
    {
        var host = StartPhone();
        Open<SymptomMarkingNotPrimaryDeviceViewModel>(host);
        host.Set("network", false);
        // With the network off, confirming shows the no-connectivity popup, and the server keeps
        // the status No.
        Tap(host, "SymptomMarkingNotPrimaryDevicePrimaryButton");
        Assert.Equal(PopUpNames.SymptomMarkingNoConnectivity, PopUps.GetCurrentPopup());
        Tap(host, "BtnExit");
        Assert.False(PopUps.IsPopUpVisible());
        Assert.Equal("No", await SymptomMarkingOnServer());

        host.Set("network", true);
        // With the network back, confirming downloads the questionnaire for the current language.
        // It sets the status to Pending both in the app and on the server.
        Tap(host, "SymptomMarkingNotPrimaryDevicePrimaryButton");
        Assert.Equal(PopUpNames.PrimaryMobileDeviceConfirmation, PopUps.GetCurrentPopup());
        Assert.NotNull(ViewModelLocator.Resolve<ISymptomQuestionnaireDataService>().FetchEntry(Language));
        Tap(host, "BtnExit");

        Assert.Equal(SymptomMarkingStatus.Pending, ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState.SymptomMarking);
        Assert.Equal("Pending", await SymptomMarkingOnServer());
        Assert.False(PopUps.IsPopUpVisible());

        // Settings then opens the screen of the primary phone.
        Open<SymptomMarkingPrimaryDeviceViewModel>(host);
        Assert.Contains("Label \"TitleText\" (SMTitleText)", host.Screen());
    }

    [Fact]
    public void TwoSymptomsAreRecordedWithTheirAnswersAfterOneIsCancelledAndTheHistoryShowsThem()
    {
        var host = StartPhone(primary: true);
        // Rows 1 and 3 are Palpitations and Shortness of breath. Screens keeps the answer screen
        // and the submit screen so the asserts can read them after moving on.
        Record(host, new[] { 1, 3 }, answer: 2, showTip: true);
        Assert.Contains("Label \"Walking, cooking or other light tasks.\"", Screens.Last(screen => screen.Contains("SymptomChooseOneAnswerView")));
        Assert.Contains("Label \"Palpitations\nShortness of breath\"".Replace("\n", Environment.NewLine), Screens.Last(screen => screen.Contains("SymptomSubmitView")));
        Assert.IsType<SymptomSubmitViewModel>(host.CurrentViewModel);
        // The last Button on the submit screen cancels, and YesCancel confirms it without saving a
        // record.
        Tap(host, NextButton, -1);
        Assert.Equal(PopUpNames.CancelSymptomRecordingPopUp, PopUps.GetCurrentPopup());
        Tap(host, "YesCancel");
        Assert.Empty(Records());

        var transmissions = Transmissions().Count;
        Record(host, new[] { 2 }, answer: 1);
        Tap(host, "Submit");
        Until(host, () => host.CurrentViewModel is SymptomRecordingConfirmationViewModel);
        Assert.Contains("RecordingSymptomsTitleText", host.Screen());
        Record(host, new[] { 4 }, answer: 3);
        Tap(host, "Submit");
        Until(host, () => host.CurrentViewModel is SymptomRecordingConfirmationViewModel);

        // Answers 1 and 3 map to Resting and Strenuous activity. Each submitted mark sends one
        // SymptomMarkCommand to the monitor and adds one transmission on the server.
        Assert.Equal(new[] { ("Dizziness", "Resting"), ("Fainting", "Strenuous activity") }, Records().Select(record => (record.Symptoms, record.ActivityLevel)));
        Assert.Equal(new[] { MonitorProfile.SymptomMarkCommand, MonitorProfile.SymptomMarkCommand }, Phone.Monitor.Commands);
        Assert.Equal(transmissions + 2, Transmissions().Count);

        Open<SymptomHistoryMainViewModel>(host);
        host.Back();
        host.Settle(5);
        Tap(host, "VerticalStackLayout (tap)", 1);
        // The history detail shows the activity level together with its description from the
        // questionnaire.
        Assert.Contains("Label \"Strenuous activity\"", host.Screen());
        Assert.Contains("Label \"Running, climbing stairs or lifting.\"", host.Screen());
    }

    [Fact]
    public void ARecordingWithNothingPickedIsKeptOnceAndTheNextSendsOnlyItsOwnAnswers()
    {
        var host = StartPhone(primary: true, patientId: "P-1003", serialNumber: "RLA345678C");
        // The count is taken before the test because the fixture's server and its mark list are
        // shared across the tests.
        var marks = _server.Server.State.Patients["P-1003"].SymptomMarks;
        var before = marks.Count;
        Open<SymptomMarkingViewModel>(host);
        Tap(host, NextButton, -2);
        Tap(host, NextButton, -2);
        Tap(host, "Submit");
        Until(host, () => marks.Count == before + 1);
        Record(host, new[] { 2 }, answer: 1);
        Tap(host, "Submit");
        Until(host, () => marks.Count == before + 2);

        // The first submit, with nothing picked, sends no answer ids. The second sends two, its
        // one symptom and its one activity answer, and none from the first.
        Assert.Equal(new[] { 0, 2 }, marks.Skip(before).Select(mark => mark["AnswerIds"].AsArray().Count));
    }

    [Fact]
    public void OutOfRangeTheRecordingTimesOutAndGivesUpOrRetriesOnceInRange()
    {
        var host = StartPhone(primary: true);
        // A one-second scan timeout makes the out-of-range case end quickly.
        Monitor.ScanTimeout = TimeSpan.FromSeconds(1);
        host.SetMonitor("out-of-range");
        Record(host, new[] { 1 }, answer: 1);
        Tap(host, "Submit");
        Until(host, () => PopUps.GetCurrentPopup() == PopUpNames.RecordingTimedOut);
        Assert.IsType<SymptomMarkingProgressViewModel>(host.CurrentViewModel);
        // FailedSANEnterNow closes the timeout popup and leaves the app on the progress page, with
        // TimeOut as the monitor's last status.
        Tap(host, "FailedSANEnterNow");
        Assert.False(PopUps.IsPopUpVisible());
        Assert.Equal(SymptomMarkStatus.TimeOut, Monitor.LatestSymptomMarkStatus);

        Record(host, new[] { 1 }, answer: 1);
        Tap(host, "Submit");
        Until(host, () => PopUps.GetCurrentPopup() == PopUpNames.RecordingTimedOut);
        // The monitor is back in range before the retry button is pressed, so the retried mark
        // finishes and exactly one record is kept.
        host.SetMonitor("in-range");
        Tap(host, "FailedSANEmailClinic");
        Until(host, () => host.CurrentViewModel is SymptomRecordingConfirmationViewModel);
        Assert.IsType<SymptomRecordingConfirmationViewModel>(host.CurrentViewModel);
        Assert.Single(Records());
    }

    [Fact]
    public void AMonitorThatFailsTheRecordingShowsRecordingFailedAndKeepsNothing()
    {
        var host = StartPhone(primary: true);
        var transmissions = Transmissions().Count;
        host.SetMonitor("fails-recording");
        Record(host, new[] { 1 }, answer: 1);
        Tap(host, "Submit");
        Until(host, () => PopUps.GetCurrentPopup() == PopUpNames.RecordingFailed);

        Assert.Equal(PopUpNames.RecordingFailed, PopUps.GetCurrentPopup());
        Assert.Contains("FailAutoSanTitle", host.Screen());
        Assert.Equal(SymptomMarkStatus.Failed, Monitor.LatestSymptomMarkStatus);
        // A failed recording keeps no record and adds no transmission on the server.
        Assert.Empty(Records());
        Assert.Equal(transmissions, Transmissions().Count);
    }

    [Fact]
    public async Task AManualTransmissionReachesTheServerAndTheStayCloseSheetClosesOnTheAnswer()
    {
        var host = StartPhone(patientId: "P-1002", serialNumber: MonitorServer.OtherSerialNumber);
        var user = ViewModelLocator.Resolve<IPellaRelUser>();
        var identity = user.CheckAndNotifyIfUserHasAnySavedCartridge().CareLinkIdentity;
        // P-1002 starts with a missed transmission, checked before sending.
        Assert.True((await user.PerformDeviceCommunicationStatusCheck(identity)).DeviceCommunicationStatus.MissedTransmission);
        var pressed = new List<PopupButtonId>();
        var sheet = ViewModelLocator.Resolve<StayCloseToTransmissionPageSheetViewModel>();
        // The sheet's handler is replaced to capture its answer. The first uplink response is
        // subscribed to before the transmission starts, so it cannot be missed.
        sheet.PopupButtonHandler = pressed.Add;
        var answered = Monitor.TransmissionUplinkResponseReceived.FirstAsync().ToTask();

        Monitor.InitiateManualTransmission();
        // While the transmission runs, another manual transmission cannot start.
        Assert.True(Monitor.IsManualTransmissionInProgress);
        Assert.False(Monitor.CanPerformManualTransmission());
        Assert.True(await answered.WaitAsync(TimeSpan.FromSeconds(20)));
        host.Settle(5);

        // A successful uplink closes the stay-close sheet with Yes, and the missed transmission is
        // cleared both on the server and in the app's history.
        Assert.Equal(new[] { PopupButtonId.Yes }, pressed);
        Assert.True(Monitor.CanPerformManualTransmission());
        Assert.False((await user.PerformDeviceCommunicationStatusCheck(identity)).DeviceCommunicationStatus.MissedTransmission);
        Assert.Contains(Transmissions("P-1002"), date => date.Date == DateTime.UtcNow.Date);
        // The history that the send tile reads has it at once.
        Assert.Contains(ViewModelLocator.Resolve<ITransmissionHistoryService>().GetTransmissions(), transmission => transmission.TransmissionDate.Date == DateTime.UtcNow.Date);
        var acknowledgement = Phone.Monitor.Acknowledgements.Last();
        // The eight bytes after the first byte of the last acknowledgement, read as a UInt64, must
        // be zero.
        Assert.Equal(0UL, BitConverter.ToUInt64(acknowledgement, 1));
    }

    [Fact]
    public async Task WithTheMonitorOutOfRangeOrBluetoothOffTheTransmissionAnswersNoAndTheServerRefusesAnotherMonitor()
    {
        var host = StartPhone();
        Monitor.ScanTimeout = TimeSpan.FromSeconds(1);
        host.Set("bluetooth", false);
        var answered = Monitor.TransmissionUplinkResponseReceived.FirstAsync().ToTask();
        Monitor.InitiateManualTransmission();
        // With Bluetooth off, the transmission answers false within the wait, and no command
        // reaches the monitor.
        Assert.False(await answered.WaitAsync(TimeSpan.FromSeconds(20)));
        Assert.Empty(Phone.Monitor.Commands);

        var identity = ViewModelLocator.Resolve<IPellaRelUser>().CheckAndNotifyIfUserHasAnySavedCartridge().CareLinkIdentity;
        var gateway = ViewModelLocator.Resolve<ICareLinkGateways>();
        // The server accepts a transmission whose serial number matches the patient's monitor and
        // refuses one with another serial number.
        Assert.Equal(ApiCallStatus.Success, (await gateway.SendTransmission(identity, Encoding.UTF8.GetBytes($"{{\"SerialNumber\":\"{MonitorServer.SerialNumber}\"}}"))).Status);
        Assert.NotEqual(ApiCallStatus.Success, (await gateway.SendTransmission(identity, Encoding.UTF8.GetBytes("{\"SerialNumber\":\"RLB000000X\"}"))).Status);
    }

    [Fact]
    public void TheSymptomMarkGoesFromNewToFinishedOrEndsInTimeOutOrFailedAndACancelledOneEndsSilently()
    {
        var host = StartPhone();
        Monitor.ScanTimeout = TimeSpan.FromSeconds(1);
        // Subscribes before starting, so New is caught. It then polls IsSymptomMarkInProgress
        // every 100 ms for up to 15 seconds and waits 300 ms more for late updates before
        // disposing the subscription.
        List<SymptomMarkStatus> Mark(Action<LinqIIDeviceMonitor> during = null)
        {
            var statuses = new List<SymptomMarkStatus>();
            using var subscription = Monitor.SymptomMarkStatusUpdate.Subscribe(statuses.Add);
            Monitor.StartSymptomMark();
            during?.Invoke(Monitor);
            var end = DateTime.UtcNow.AddSeconds(15);
            while (Monitor.IsSymptomMarkInProgress && DateTime.UtcNow < end)
            {
                Thread.Sleep(100);
            }

            Thread.Sleep(300);
            return statuses;
        }

        Assert.Equal(new[] { SymptomMarkStatus.New, SymptomMarkStatus.Started, SymptomMarkStatus.Progressed, SymptomMarkStatus.Finished }, Mark());
        host.SetMonitor("out-of-range");
        Assert.Equal(new[] { SymptomMarkStatus.New, SymptomMarkStatus.TimeOut }, Mark());
        host.SetMonitor("fails-recording");
        Assert.Equal(new[] { SymptomMarkStatus.New, SymptomMarkStatus.Started, SymptomMarkStatus.Failed }, Mark());
        host.SetMonitor("in-range");
        // A cancelled mark reports only New, with no end status.
        Assert.Equal(new[] { SymptomMarkStatus.New }, Mark(monitor => monitor.CancelSymptomMark()));
    }

    [Fact]
    public void TheUplinkIsReassembledFromItsPacketsAndAcknowledgedEveryThresholdAndAtAGap()
    {
        var acknowledgements = new List<byte[]>();
        // Each packet is an index byte followed by data. With ExpectedBytes 6 and a threshold of
        // 3, the third packet triggers a single acknowledgement whose first byte is 3, and the
        // data assemble to 1 through 6 with progress 1.
        var manager = new UplinkDataManager(acknowledgements.Add) { AckPacketThreshold = 3 };
        manager.ExpectedBytes = 6;
        Assert.True(manager.AddUplinkData(new byte[] { 0, 1, 2 }));
        Assert.True(manager.AddUplinkData(new byte[] { 1, 3, 4 }));
        Assert.Empty(acknowledgements);
        Assert.True(manager.AddUplinkData(new byte[] { 2, 5, 6 }));
        Assert.Equal(new byte[] { 3, 0, 0, 0, 0, 0, 0, 0, 0 }, Assert.Single(acknowledgements));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, manager.AssembledUplinkData);
        Assert.Equal(1f, manager.UplinkProgress);

        // A packet sent again is refused and not counted.
        Assert.False(manager.AddUplinkData(new byte[] { 2, 5, 6 }));
        // Index 2 was already taken, so ReceivedBytes stays at 6.
        Assert.Equal(6u, manager.ReceivedBytes);

        // A packet that skips one marks the packets after the missing one in the receipt.
        manager.Reset();
        // Packets with indexes 0 and 2 give an acknowledgement with 1 as its first byte and 0x80
        // as its last. CalculateAckCommand(2) gives the same last byte with 2 first.
        manager.AddUplinkData(new byte[] { 0, 1 });
        manager.AddUplinkData(new byte[] { 2, 3 });
        Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 0x80 }, manager.AcknowledgementCommand);
        Assert.Equal(new byte[] { 2, 0, 0, 0, 0, 0, 0, 0, 0x80 }, manager.CalculateAckCommand(2));

        // Indexes that run past 255 start a new frame of the payload.
        manager.Reset();
        // The cast (byte)256 is 0, so packets 256 and 257 reuse indexes 0 and 1, and all 258 data
        // bytes are still kept in order.
        var expected = new List<byte>();
        for (var packet = 0; packet < 258; packet++)
        {
            Assert.True(manager.AddUplinkData(new[] { (byte)packet, (byte)(packet / 7) }));
            expected.Add((byte)(packet / 7));
        }

        Assert.Equal(expected, manager.AssembledUplinkData);

        // A packet that skips one past 255 is marked at its distance from the expected index.
        manager.Reset();
        // After 250 packets the expected index is 250. A packet with index 2 gives an
        // acknowledgement that starts with 250 and ends with 1.
        for (var packet = 0; packet < 250; packet++)
        {
            manager.AddUplinkData(new[] { (byte)packet, (byte)1 });
        }

        manager.AddUplinkData(new byte[] { 2, 1 });
        Assert.Equal(new byte[] { 250, 0, 0, 0, 0, 0, 0, 0, 1 }, manager.AcknowledgementCommand);

        // The packets of an indication are kept in the payload.
        var payload = new UplinkPayload();
        // After StartIndication, a packet that again has index 0 is appended after the first one,
        // giving 1, 2.
        payload.AddPacket(0, new byte[] { 1 });
        payload.StartIndication();
        payload.AddPacket(0, new byte[] { 2 });
        Assert.Equal(new byte[] { 1, 2 }, payload.Bytes);
        // A null packet throws ArgumentNullException, and a one-byte packet or a 21-byte packet
        // throws ArgumentOutOfRangeException.
        Assert.Throws<ArgumentNullException>(() => manager.AddUplinkData(null));
        Assert.Throws<ArgumentOutOfRangeException>(() => manager.AddUplinkData(new byte[] { 0 }));
        Assert.Throws<ArgumentOutOfRangeException>(() => manager.AddUplinkData(new byte[21]));
    }

    private static string Language => Application.Core.Localization.TranslateExtensionForViewModel.TranslateLocalize.TwoLetterISOLanguageNameAlongWithRegion();

    /// <summary>
    /// Static, so it is shared by every test in the class; readers take the last matching screen.
    /// </summary>
    private static List<string> Screens { get; } = new();

    private static List<Domain.PatientDeviceInteraction.SymptomMarkingContext.Model.SymptomMarkRecord> Records() => ViewModelLocator.Resolve<ISymptomMarkingDataService>().AllEntries();

    /// <summary>
    /// Goes through the symptom-marking screens as from the dashboard: the symptoms (by their
    /// number in the list), then the answer of what the patient was doing, whose tip is shown
    /// first when asked, up to the submit screen.
    /// </summary>
    private static void Record(PhoneHost host, int[] symptoms, int answer, bool showTip = false)
    {
        Open<SymptomMarkingViewModel>(host);
        foreach (var symptom in symptoms)
        {
            Tap(host, Symptom, symptom);
        }

        Tap(host, NextButton, -2);
        if (showTip)
        {
            Tap(host, "selectedAnswerMarker", answer);
        }

        Tap(host, Symptom, answer);
        Screens.Add(host.Screen());
        Tap(host, NextButton, -2);
        Screens.Add(host.Screen());
    }

    private List<DateTime> Transmissions(string patientId = "P-1001")
    {
        using var client = new HttpClient();
        // Reads the patient's successful transmission dates from the server's HTTP API and blocks
        // until they arrive.
        return client.GetFromJsonAsync<TransmissionDates>($"{_server.Server.Url}patients/{patientId}/transmissions").GetAwaiter().GetResult().SuccessfulTransmissionDates;
    }

    private async Task<string> SymptomMarkingOnServer()
    {
        using var client = new HttpClient();
        client.DefaultRequestHeaders.Authorization = new("Bearer", "token-P-1001");
        return (await client.GetFromJsonAsync<Dictionary<string, object>>($"{_server.Server.Url}patients/P-1001/devicecommunicationstatus"))["SymptomMarking"].ToString();
    }

    private PhoneHost StartPhone(bool primary = false, string patientId = "P-1001", string serialNumber = MonitorServer.SerialNumber)
    {
        // Set before the phone starts, so the host's monitor carries the same serial number as the
        // cartridge.
        Phone.MonitorSerialNumber = serialNumber;
        var cartridge = TestApp.Cartridge(DeviceType.Boston_Scientific_LINQII, patientId, _server.Server.Url);
        cartridge.DeviceSerialNumber = serialNumber;
        var host = TestApp.StartPhone(TestApp.NewFolder(), cartridge);
        if (primary)
        {
            // Making the phone primary and downloading the questionnaire through the services
            // skips the confirmation screens.
            var identity = ViewModelLocator.Resolve<IPellaRelUser>().CheckAndNotifyIfUserHasAnySavedCartridge().CareLinkIdentity;
            ViewModelLocator.Resolve<ICareLinkGateways>().SetPrimaryApplication(identity).GetAwaiter().GetResult();
            ViewModelLocator.Resolve<ISymptomMarkingCommon>().DownloadQuestionnaireFromCareLink(Language, identity).GetAwaiter().GetResult();
        }

        return host;
    }

    /// <summary>
    /// Lets the app and the monitor work until the condition holds.
    /// </summary>
    internal static void Until(PhoneHost host, Func<bool> condition)
    {
        // Polls every 100 ms for up to 20 seconds and settles even when the condition never held,
        // so the caller's asserts report the failure.
        var end = DateTime.UtcNow.AddSeconds(20);
        while (!condition() && DateTime.UtcNow < end)
        {
            Thread.Sleep(100);
        }

        host.Settle(5);
    }

    private static void Open<TViewModel>(PhoneHost host, object parameter = null) where TViewModel : ViewModelBase => TestApp.Run(host, () => Navigation.NavigateToAsync<TViewModel>(parameter), 5);

    private sealed class TransmissionDates
    {
        public List<DateTime> SuccessfulTransmissionDates { get; set; }
    }
}
