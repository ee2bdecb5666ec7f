/*
 * Checks how PatientHealthDataProvider chooses between its local cache and the server for
 * heart-rate, activity and transmission data over a seven-day window. Each test first installs a
 * fresh repository factory, so the PatientHealthDataRepository built afterwards reads the same
 * empty store that the provider writes to. The cache's CreatedAtUtc stamp shows whether a call
 * refreshed the cache. ExpiryTimeInMins sets how long cached data counts as fresh, and zero forces
 * a server call. When the server cannot be reached, the provider falls back to whatever is already
 * cached.
 */
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Tests;

public class PatientHealthDataTests
{
    /// <summary>
    /// Six days back to today gives a seven-day range that holds the patient's day-1 and day-2
    /// readings but not day 30.
    /// </summary>
    private static readonly DateTime WeekStart = DateTime.UtcNow.Date.AddDays(-6);
    private static readonly DateTime WeekEnd = DateTime.UtcNow.Date;

    private static PatientHealthDataRepository UseNewCache()
    {
        var factory = TestApp.NewRepositoryFactory();
        // Registered as a single instance before the repository below is constructed, so
        // everything that resolves IRepositoryFactory from the container during this test shares
        // one new store.
        ApplicationContainer.RegisterTypeAsSingleInstance(() => factory, typeof(IRepositoryFactory));
        return new PatientHealthDataRepository();
    }

    [Fact]
    public async Task HealthDataComesFromTheCacheWhileFreshAndFromTheServerWhenStale()
    {
        // Only patients.json is served, with the default record from PatientData.Patient.
        await using var server = await ServerFixture.StartAsync(("patients.json", PatientData.Patient()));
        var cache = UseNewCache();
        var identity = TestApp.Patient(PatientData.PatientId, server.Url);

        // The first call finds an empty cache, so it fetches from the server and stores the range
        // with a CreatedAtUtc stamp.
        var fetched = await new PatientHealthDataProvider(identity, new PdsConfiguration { ExpiryTimeInMins = 60 }).GetHeartRateInfoForTimePeriod(WeekStart, WeekEnd);
        var cachedAt = cache.GetAverageHeartRateOverRangeFromDatabase(WeekStart, WeekEnd).CreatedAtUtc;
        var fresh = await new PatientHealthDataProvider(identity, new PdsConfiguration { ExpiryTimeInMins = 60 }).GetHeartRateInfoForTimePeriod(WeekStart, WeekEnd);

        Assert.Equal(ApiCallStatus.Success, fetched.Status);
        // 73 is the mean of the day values 70 and 76. Day 30 lies outside the range, and the
        // readings are listed with day 2 before day 1.
        Assert.Equal(73, fetched.ResultData.AverageHeartRateOverRange.AverageDayHeartRate);
        Assert.Equal(new[] { 76, 70 }, fetched.ResultData.HeartRateData.Select(d => d.Value.AverageDayHeartRate.Value));
        Assert.Equal(ApiCallStatus.Success, fresh.Status);
        // The night values 55 and 61 average to 58, served here from the cache.
        Assert.Equal(58, fresh.ResultData.AverageHeartRateOverRange.AverageNightHeartRate);
        // An unchanged stamp shows that the second call, with a 60-minute expiry, was answered
        // from the cache without rewriting it.
        Assert.Equal(cachedAt, cache.GetAverageHeartRateOverRangeFromDatabase(WeekStart, WeekEnd).CreatedAtUtc);

        // An expiry of zero makes the cached range stale at once, so both calls go to the server.
        // The activity average is (120 + 60) / 2 = 90 minutes.
        var stale = await new PatientHealthDataProvider(identity, new PdsConfiguration { ExpiryTimeInMins = 0 }).GetActiveMomentForTimeperiod(WeekStart, WeekEnd);
        var refetched = await new PatientHealthDataProvider(identity, new PdsConfiguration { ExpiryTimeInMins = 0 }).GetHeartRateInfoForTimePeriod(WeekStart, WeekEnd);

        Assert.Equal(TimeSpan.FromMinutes(90), stale.ResultData.AverageActivityOverRange);
        // A later stamp shows that the refetch replaced the cached heart-rate range.
        Assert.True(cache.GetAverageHeartRateOverRangeFromDatabase(WeekStart, WeekEnd).CreatedAtUtc > cachedAt);
        Assert.Equal(ApiCallStatus.Success, refetched.Status);
    }

    [Fact]
    public async Task StaleDataIsServedWhenTheServerCannotBeReached()
    {
        // Not declared with await using, because the test shuts the server down itself partway
        // through.
        var server = await ServerFixture.StartAsync(("patients.json", PatientData.Patient()));
        UseNewCache();
        var identity = TestApp.Patient(PatientData.PatientId, server.Url);
        // This call fills the cache with transmission dates only; heart rate is never fetched in
        // this test.
        await new PatientHealthDataProvider(identity, null).GetTransmissionLogDatesForTimeperiod(WeekStart, WeekEnd);
        await server.DisposeAsync();

        var stale = await new PatientHealthDataProvider(identity, new PdsConfiguration { ExpiryTimeInMins = 0 }).GetTransmissionLogDatesForTimeperiod(WeekStart, WeekEnd);
        var neverCached = await new PatientHealthDataProvider(identity, null).GetHeartRateInfoForTimePeriod(WeekStart, WeekEnd);

        // The status still reports the network failure even though cached data is returned
        // alongside it.
        Assert.Equal(ApiCallStatus.NetworkException, stale.Status);
        // Only the transmission from two days ago is in range, and it is expected at 09:00 of that
        // day. The one from nine days ago falls outside.
        Assert.Equal(new[] { WeekEnd.AddDays(-2).AddHours(9) }, stale.ResultData.TransmissionDates);
        Assert.Equal(ApiCallStatus.NetworkException, neverCached.Status);
        // With no cached heart-rate range there is nothing to fall back on, so ResultData stays
        // null.
        Assert.Null(neverCached.ResultData);
    }

    [Fact]
    public void CachedRangesExpireUnlessTheyAreOldCompleteRanges()
    {
        UseNewCache();
        // IsCacheDataExpired is given the current time, the time of caching and the range, so no
        // patient identity is needed.
        var provider = new PatientHealthDataProvider(null, new PdsConfiguration { ExpiryTimeInMins = 30 });
        var now = new DateTime(2026, 5, 15, 12, 0, 0, DateTimeKind.Utc);

        // Cached 29 minutes ago with a 30-minute expiry, the range is still fresh. At exactly 30
        // minutes it is expired, so the limit is exclusive.
        Assert.False(provider.IsCacheDataExpired(now, now.AddMinutes(-29), now.Date.AddDays(-6), now.Date));
        Assert.True(provider.IsCacheDataExpired(now, now.AddMinutes(-30), now.Date.AddDays(-6), now.Date));
        // A range that ended over two weeks ago is kept although cached three days ago. So is the
        // month two before the current one. The month just before the current one still expires.
        Assert.False(provider.IsCacheDataExpired(now, now.AddDays(-3), now.Date.AddDays(-21), now.Date.AddDays(-15)));
        Assert.False(provider.IsCacheDataExpired(now, now.AddDays(-3), new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)));
        Assert.True(provider.IsCacheDataExpired(now, now.AddDays(-3), new DateTime(2026, 4, 1), new DateTime(2026, 4, 30)));
    }
}
