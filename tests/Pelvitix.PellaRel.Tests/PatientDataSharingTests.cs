/*
 * Drives patient data sharing from the dashboard tile against a server seeded by Patient(),
 * checking acknowledgement, the summary, heart rate, active movement, the transmissions log and
 * unenrolment. OpenDashboardAsync signs in and usually pre-acknowledges sharing and marks the
 * summary's walkthrough as seen. OpenThroughWalkthrough then opens each detail screen twice, once
 * past its first-visit walkthrough and once directly. Expected values are computed from DayRate,
 * so they follow the seeded data. The last tests call HeartRateUiService,
 * HeartRateAverageViewModel and TransmissionsLogViewModel directly, the last one with a recording
 * provider.
 */
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using GraphPointInfo = Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl.GraphPointInfo;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.HeartRate;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.Stubs.Host;
using static Pelvitix.PellaRel.Tests.MessagesAndEducationTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// Patient data sharing from the dashboard's tile: acknowledging it, the data summary, heart rate,
/// active movement, the transmissions log, the walkthroughs and leaving the programme.
/// </summary>
public class PatientDataSharingTests
{
    /// <summary>
    /// The dashboard shows only the data-sharing tile, which gives the summary a single,
    /// predictable entry point.
    /// </summary>
    private const string FeatureConfiguration = """
        { "NavigationItems": { "ItemsVersion": "1", "MenuItems": [],
            "DashboardItems": [ { "ID": "PatientDataSharing", "DisplayIndex": 1, "TextKey": "tile_patient_data_sharing", "IconPath": "tile_data_sharing.png" } ] },
          "PdsConfiguration": { "ExpiryTimeInMins": 60, "OldestFetchedDate": "2020-01-01T00:00:00Z" } }
        """;

    private static UserAccountState Account => ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState;

    /// <summary>
    /// The daytime heart rate grows with the day's age, so each period has its own distinct
    /// average; for example, one day back is 61.
    /// </summary>
    private static int DayRate(int daysAgo) => 60 + daysAgo;

    /// <summary>
    /// Heart rate and activity each day of the last 45, but for the third week; a transmission today and 62 days ago.
    /// </summary>
    private static string Patient()
    {
        // Days 15 to 21 are left out, so the month's average differs from a plain run of days.
        var days = Enumerable.Range(1, 45).Where(day => day is < 15 or > 21).ToList();
        return $$"""
            [ { "PatientId": "{{PatientData.PatientId}}", "MessageBoxId": "MB-7", "TenantId": "T-7",
                "HeartRate": [ {{string.Join(",", days.Select(day => $"{{ \"DaysAgo\": {day}, \"Day\": {DayRate(day)}, \"Night\": 50 }}"))}} ],
                "Activity": [ {{string.Join(",", days.Select(day => $"{{ \"DaysAgo\": {day}, \"Minutes\": 150 }}"))}} ],
                "Transmissions": [ { "DaysAgo": 0, "Hour": 0 }, { "DaysAgo": 62 } ] } ]
            """;
    }

    /// <summary>
    /// The signed-in patient's dashboard, sharing acknowledged (with the summary's walkthrough seen) unless asked for.
    /// </summary>
    private static async Task<PhoneHost> OpenDashboardAsync(ServerFixture server, bool acknowledged = true)
    {
        var host = await MainScreenTests.StartSignedInAsync(server, TestApp.NewFolder());
        // When acknowledged, the summary's walkthrough is marked done too, so the tile opens the
        // summary directly.
        if (acknowledged)
        {
            await Account.UpdatePatientDataAcknowledgment(true);
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Pds_DataSummary, OnboardingStatus.Completed);
        }

        Tap(host, "Tab DashboardPage");
        return host;
    }

    private static Task<ServerFixture> StartServerAsync() => ServerFixture.StartAsync(Patient(), ("featureconfiguration.json", FeatureConfiguration));

    private static void OpenSummary(PhoneHost host) => TapItem(host, "\"tile_patient_data_sharing\"");

    private static int Count(PhoneHost host, string text) => Lines(host).Count(line => line.Contains(text));

    /// <summary>
    /// Opens the screen from the summary and closes its walkthrough, which shows on the first visit only.
    /// </summary>
    private static void OpenThroughWalkthrough<TViewModel>(PhoneHost host, string tile)
    {
        Tap(host, tile);
        // The walkthrough pop-up shows only on the first visit, so the test waits for it before
        // tapping it away.
        SymptomMarkingTests.Until(host, () => host.Screen().Contains("(popup OnBoarding)"));
        Assert.Contains("OnBoarding", host.CurrentViewModel.GetType().Name);
        Tap(host, "OnBoardingControl (tap)");
        Assert.IsType<TViewModel>(host.CurrentViewModel);
        SymptomMarkingTests.Until(host, () => !host.Screen().Contains("(popup"));
        host.Back();
        host.Settle();
        // The second visit must land on the screen itself, which shows the walkthrough is not
        // repeated.
        Tap(host, tile);
        Assert.IsType<TViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task AcknowledgingSharingOpensTheSummaryOfTheLastWeekWithItsWalkthroughOnce()
    {
        await using var server = await StartServerAsync();
        var host = await OpenDashboardAsync(server, acknowledged: false);

        OpenSummary(host);
        // Without acknowledgement, the tile leads to the acknowledgement screen first.
        Assert.IsType<AcknowledgementViewModel>(host.CurrentViewModel);
        Tap(host, "(AcknowledgeButton)");
        Assert.IsType<DataSummaryOnBoardingViewModel>(host.CurrentViewModel);
        Assert.Contains("(popup OnBoarding)", host.Screen());
        Tap(host, "OnBoardingControl (tap)");
        Assert.IsType<DataSummaryViewModel>(host.CurrentViewModel);
        // 61 is yesterday's daytime rate, DayRate(1), which shows the summary holds the last
        // week's data.
        SymptomMarkingTests.Until(host, () => host.Screen().Contains($"Label \"{DayRate(1)}\""));
        Assert.True(Account.IsPatientDataAcknowledged);

        host.Back();
        host.Settle();
        OpenSummary(host);
        Assert.IsType<DataSummaryViewModel>(host.CurrentViewModel);
        Assert.Contains($"Label \"{DayRate(1)}\"", host.Screen());
        Assert.DoesNotContain("(popup OnBoarding)", host.Screen());
    }

    [Fact]
    public async Task TheHeartRateShowsByWeekAndByMonthAndScrollsBackToEarlierPeriods()
    {
        await using var server = await StartServerAsync();
        var host = await OpenDashboardAsync(server);
        OpenSummary(host);
        OpenThroughWalkthrough<HeartRatePdsViewModel>(host, "(HeartRateTile)");

        // The last full week and the week before it; the latest is shown.
        SymptomMarkingTests.Until(host, () => Count(host, "(HeartRatePeriod)") == 2 && host.Screen().Contains("(DayTimeAverage)") && !host.Screen().Contains("(popup"));
        // The week covers days 1 to 7, so the daytime rates 61 to 67 average to 64. Every night
        // rate is 50.
        Assert.Contains($"Label \"{(int)Math.Round(Enumerable.Range(1, 7).Average(DayRate))}\" (DayTimeAverage)", host.Screen());
        Assert.Contains("Label \"50\" (NightTimeAverage)", host.Screen());

        // Scrolled to the earliest week, the one before it is fetched.
        TapItem(host, "(HeartRatePeriod)");
        // Tapping the earliest period fetches the one before it, so the count goes from two to
        // three.
        SymptomMarkingTests.Until(host, () => Count(host, "(HeartRatePeriod)") == 3);

        Tap(host, "(HeartRateMonthButton)");
        SymptomMarkingTests.Until(host, () => Count(host, "(HeartRatePeriod)") == 2 && !host.Screen().Contains("(popup"));
        // The month covers days 1 to 31 minus days 15 to 21. That is 24 days whose rates add up to
        // 1440 + 370 = 1810, for an average of 75.4, shown as 75.
        Assert.Contains($"Label \"{(int)Math.Round(Enumerable.Range(1, 31).Where(day => day is < 15 or > 21).Average(DayRate))}\" (DayTimeAverage)", host.Screen());

        Tap(host, "(HeartRateInfoButton)");
        Assert.True(host.CurrentViewModel is HealthDataInfoViewModel { IsHeartRateInfo: true });
        host.Back();
        host.Settle();
        Assert.IsType<HeartRatePdsViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task ActiveMovementShowsTheWeeksAverageAndItsDailyTotals()
    {
        await using var server = await StartServerAsync();
        var host = await OpenDashboardAsync(server);
        OpenSummary(host);
        OpenThroughWalkthrough<ActiveMovementPdsViewModel>(host, "(ActiveMovementTile)");

        SymptomMarkingTests.Until(host, () => host.Screen().Contains("(ActiveMovementAverageHours)"));
        // Every seeded day has 150 minutes, which averages to 2 hours 30 minutes. There is one
        // hours label for each of the week's 7 days.
        Assert.Contains("Label \"2\" (ActiveMovementAverageHours)", host.Screen());
        Assert.Contains("Label \"30\" (ActiveMovementAverageMinutes)", host.Screen());
        Assert.Equal(7, Count(host, "Label \"HoursUnitText\""));
    }

    [Fact]
    public async Task TheTransmissionsLogShowsAMonthAtATime()
    {
        await using var server = await StartServerAsync();
        var host = await OpenDashboardAsync(server);
        OpenSummary(host);
        OpenThroughWalkthrough<TransmissionsLogViewModel>(host, "(TransmissionsLogTile)");

        var today = DateTime.UtcNow.Date;
        SymptomMarkingTests.Until(host, () => host.Screen().Contains("(TransmissionDate)"));
        // The leading "[n] " is cut from each line, so only today's transmission is compared. The
        // one from 62 days back is not in this month.
        Assert.Equal(new[] { $"Label \"{today:d}\" (TransmissionDate)" }, Lines(host).Where(line => line.Contains("(TransmissionDate)")).Select(line => line[(line.IndexOf(' ') + 1)..]));

        Tap(host, "(PreviousMonthButton)");
        Assert.Contains($"\"{today.AddMonths(-1):MMMM yyyy}\"", host.Screen());
        // Each tap goes back one month. The previous month has no transmissions.
        Assert.Equal(0, Count(host, "(TransmissionDate)"));
        Tap(host, "(PreviousMonthButton)");
        Assert.Contains($"\"{today.AddMonths(-2):MMMM yyyy}\"", host.Screen());
    }

    [Fact]
    public async Task APatientWhoLeftSharingIsToldOnceAndAcknowledgesAgain()
    {
        await using var server = await StartServerAsync();
        // The server reports that sharing ended for this patient, and opening the summary shows
        // the unenrol screen.
        server.State.Patients[PatientData.PatientId].DataSharingEnded = true;
        var host = await OpenDashboardAsync(server);

        OpenSummary(host);
        SymptomMarkingTests.Until(host, () => host.CurrentViewModel is UnenrollViewModel);
        Assert.True(Account.IsPatientDataUnenrolled);
        Tap(host, "(PositiveButton)");
        // Confirming clears both the unenrolled and acknowledged flags, so the tile asks for
        // acknowledgement again.
        Assert.False(Account.IsPatientDataUnenrolled);
        Assert.False(Account.IsPatientDataAcknowledged);

        host.Back();
        host.Settle();
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);
        OpenSummary(host);
        Assert.IsType<AcknowledgementViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public void TheHeartRateChartHasAPointADayAndItsAxisSpansTheValues()
    {
        var start = new DateTime(2026, 3, 1);
        var response = new HeartRateResponse
        {
            AverageHeartRateOverRange = new AverageHeartRate { AverageDayHeartRate = 100 },
            HeartRateData = new() { new HeartRateData { Key = start, Value = new AverageHeartRate { AverageDayHeartRate = 131, AverageNightHeartRate = 45 } } },
        };

        var week = new HeartRateUiService().GetHeartRateUIDataFromResponse(ActivePdsSection.WEEK, response, start, start.AddDays(6));
        Assert.Equal(7, week.FirstLinearGraphData.Count);
        // The week gets one point per day, but only the first day holds data.
        Assert.Equal(new[] { true, false, false, false, false, false, false }, week.FirstLinearGraphData.Select(point => point.IsDataExists));
        Assert.Equal(131, week.FirstLinearGraphData[0].ActivityData);
        // A day rate of 131 makes the axis run from 40 to 140. With no data the month's axis is 40
        // to 120, with 5 labels.
        Assert.Equal((40, 140), (week.YAxisMinValue, week.YAxisMaxValue));
        Assert.Equal(7, week.XAxisTexts.Count);

        var emptyMonth = new HeartRateUiService().GetEmptyGraphData(ActivePdsSection.MONTH, start, start.AddDays(30));
        Assert.Empty(emptyMonth.FirstLinearGraphData);
        Assert.Equal((40, 120), (emptyMonth.YAxisMinValue, emptyMonth.YAxisMaxValue));
        Assert.Equal(5, emptyMonth.XAxisTexts.Count);

        // The averages of a period: an empty group stays open, another opens and closes.
        var empty = new HeartRateAverageViewModel("day", new List<GraphPointInfo>(), "Day");
        empty.Expanded = false;
        // A group with no points ignores collapsing and stays expanded.
        Assert.True(empty.Expanded);
        var averages = new HeartRateAverageViewModel("day", week.FirstLinearGraphData, "Day", expanded: true);
        Assert.Equal(7, averages.Count);
        averages.Expanded = false;
        // Collapsing a group that has points empties it.
        Assert.Empty(averages);
    }

    [Fact]
    public async Task TheTransmissionsLogAsksForTheWholeMonthAndForThisMonthUntilToday()
    {
        await using var server = await StartServerAsync();
        var host = await OpenDashboardAsync(server);
        var provider = new RecordingProvider();
        var log = host.Loop.Run(() => new TransmissionsLogViewModel(provider));

        await log.GetTransmissionLogDatesForTimeperiod(new DateTime(2024, 2, 10));
        await log.GetTransmissionLogDatesForTimeperiod(DateTime.Now);

        var now = DateTime.Now;
        // February 2024 is asked for in full, to the 29th. The current month is asked for from its
        // first day to today's UTC date.
        Assert.Equal(new[] { (new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), (new DateTime(now.Year, now.Month, 1), DateTime.UtcNow.Date) }, provider.Periods);
    }

    /// <summary>
    /// Records each requested period and returns an empty log. The other calls throw, so the test
    /// fails if the view model makes them.
    /// </summary>
    private sealed class RecordingProvider : IPatientHealthDataProvider
    {
        public List<(DateTime, DateTime)> Periods { get; } = new();

        public Task<ApiResult<HeartRateResponse>> GetHeartRateInfoForTimePeriod(DateTime startDateUtc, DateTime endDateUTC) => throw new NotSupportedException();

        public Task<ApiResult<LinqIIActiveMovementResponse>> GetActiveMomentForTimeperiod(DateTime startDateUtc, DateTime endDateUtc) => throw new NotSupportedException();

        public Task<ApiResult<TransmissionsLogResponse>> GetTransmissionLogDatesForTimeperiod(DateTime startDateUtc, DateTime endDateUtc)
        {
            Periods.Add((startDateUtc, endDateUtc));
            return Task.FromResult(new ApiResult<TransmissionsLogResponse> { Status = ApiCallStatus.Success, ResultData = new TransmissionsLogResponse { TransmissionDates = new() } });
        }
    }
}
