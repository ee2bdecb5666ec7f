/*
 * Tests the transmission history service and its local store against a test server that serves a
 * patient file. The first two tests cover fetching. A navigation trigger fetches at most once a
 * day, while a foreground trigger fetches every time. Read flags survive a refetch, and a failed
 * or unknown-patient fetch keeps what is already stored. The last test drives the repository
 * directly. It shows that saving a new history keeps read flags only for dates that appear in both
 * the old and the new list.
 */
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;

namespace Pelvitix.PellaRel.Tests;

public class TransmissionHistoryTests
{
    [Fact]
    public async Task HistoryIsFetchedAtMostOnceADayOnNavigationAndKeepsItsReadFlags()
    {
        // The fixture serves patients.json from a local URL, and `await using` shuts it down when
        // the test ends.
        await using var server = await ServerFixture.StartAsync(("patients.json", PatientData.Patient()));
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.TransmissionHistoryProvider);
        var service = new TransmissionHistoryService(new CareLinkGateways(new NetworkService()), repository);
        // This wraps the same repository the service writes to, so it can read the last-update
        // timestamp the service records.
        var stored = new TransmissionRepository(repository);
        var identity = TestApp.Patient(PatientData.PatientId, server.Url);

        await service.GetTransmissionHistoryFromCloud(identity, TriggerEventSource.NavigateToMessageTile);
        var firstFetch = stored.LastDateTimeTransmissionHistoryUpdated;
        var dates = service.GetTransmissions().Select(t => t.TransmissionDate).ToList();

        // The expected dates are two and nine days ago at 09:00 UTC, newest first, so dates[0] is
        // the latest transmission.
        Assert.Equal(new[] { DateTime.UtcNow.Date.AddDays(-2).AddHours(9), DateTime.UtcNow.Date.AddDays(-9).AddHours(9) }, dates);
        Assert.Equal(2, service.UnreadTransmissionCount.Value);
        // The upcoming date is the newest transmission plus seven days. For example, two days ago
        // plus seven lands five days ahead.
        Assert.Equal(dates[0].AddDays(7), service.GetUpcomingTransmissionDate());

        // Marking the older date read should bring the unread count from 2 to 1.
        service.UpdateTransmissionMessageStatusToRead(dates[1]);
        await service.GetTransmissionHistoryFromCloud(identity, TriggerEventSource.NavigateToMessageTile);

        // A second navigation on the same day must not refetch, so the stored timestamp stays
        // equal to the first fetch.
        Assert.Equal(firstFetch, stored.LastDateTimeTransmissionHistoryUpdated);
        Assert.Equal(1, service.UnreadTransmissionCount.Value);

        // A foreground trigger fetches again even though a fetch already happened today.
        await service.GetTransmissionHistoryFromCloud(identity, TriggerEventSource.AppMovedToForeground);

        Assert.True(stored.LastDateTimeTransmissionHistoryUpdated > firstFetch);
        // The refetched history replaces the stored one, yet the read flag on the older date must
        // carry over and leave one unread.
        Assert.True(service.GetTransmissionMessageDetails(dates[1]).IsRead);
        Assert.Equal(1, service.UnreadTransmissionCount.Value);
    }

    [Fact]
    public async Task AFailedFetchOrUnknownPatientLeavesTheStoredHistory()
    {
        await using var server = await ServerFixture.StartAsync(("patients.json", PatientData.Patient()));
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.TransmissionHistoryProvider);
        var service = new TransmissionHistoryService(new CareLinkGateways(new NetworkService()), repository);

        await service.GetTransmissionHistoryFromCloud(TestApp.Patient(PatientData.PatientId, server.Url), TriggerEventSource.AppMovedToForeground);
        // An identity the server does not know should leave the two stored transmissions from the
        // first fetch in place.
        await service.GetTransmissionHistoryFromCloud(TestApp.Patient("unknown", server.Url), TriggerEventSource.AppMovedToForeground);

        Assert.Equal(2, service.GetTransmissions().Count());
        // A null identity surfaces as ArgumentNullException from the awaited task.
        await Assert.ThrowsAsync<ArgumentNullException>(() => service.GetTransmissionHistoryFromCloud(null, TriggerEventSource.AppMovedToForeground));
    }

    [Fact]
    public void ANewHistoryKeepsOnlyTheReadFlagsOfDatesItStillHolds()
    {
        TestApp.Start();
        var stored = new TransmissionRepository(TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.TransmissionHistoryProvider));
        var day1 = new DateTime(2026, 3, 1, 9, 0, 0, DateTimeKind.Utc);
        var day2 = day1.AddDays(7);
        // Both day1 and day2 are saved and then marked read before the replacing save below.
        stored.SaveTransmissionHistoryToLocalDB(new Transmissions { SuccessfulTransmissionDates = new List<DateTime> { day1, day2 } });
        stored.UpdateTransmissionStatusToRead(day1);
        stored.UpdateTransmissionStatusToRead(day2);

        // The new list drops day1 and adds day2 + 7. So day2 keeps its read flag, the new date
        // starts unread, and day1's flag is gone.
        stored.SaveTransmissionHistoryToLocalDB(new Transmissions { SuccessfulTransmissionDates = new List<DateTime> { day2, day2.AddDays(7) } });

        Assert.Equal(new[] { true, false }, stored.GetTransmissions().SuccessfulTransmissions.Select(t => t.IsRead));
    }
}
