/*
 * Serves heart rate, active movement and transmission log data for a date range through a
 * read-through cache. Each public Get method first asks the repository for a cached record and
 * returns it when IsCacheDataExpired says it is fresh. Otherwise it calls
 * PatientHealthDataApiService and writes a successful result back to the repository. When the
 * fetch fails or returns no data, any cached copy, even an expired one, is handed back inside the
 * failed result. All three Get methods share one expiry rule and the expiry minutes read in the
 * constructor, and each turns any exception into an error ApiResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.HeartRate;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.HealthData.ActiveMovement.LinqII;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Model;
using Pelvitix.PellaRel.Infrastructure.Common;

using Newtonsoft.Json;

using Serilog;
using Serilog.Context;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing
{    
    public class PatientHealthDataProvider : IPatientHealthDataProvider
    {        
        /// <summary>
        /// Minutes a cached record stays fresh, counted from its CreatedAtUtc. It is only consulted
        /// for ranges that IsCacheDataExpired does not treat as settled.
        /// </summary>
        private readonly int _expiryTimeInMins;

        #region Dependencies                        
        private readonly IPatientHealthDataRepository v_PatientHealthDataRepo;
        private readonly PatientHealthDataApiService v_PatientHealthDataApiService;
        #endregion

        #region Logging fields        
        /// <summary>
        /// Built again on each access, so every entry carries a fixed SourceContext shared by all
        /// three data kinds.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", "PatientHealthDataService");
        #endregion        

        /// <summary>
        /// Both collaborators are created here rather than injected, so each provider instance gets
        /// its own repository and its own API service bound to the given identity. A null
        /// configuration falls back to the expiry value of a default PdsConfiguration.
        /// </summary>
        public PatientHealthDataProvider (CareLinkIdentity carelinkIdentity, PdsConfiguration pDSConfiguration)
        {
            _expiryTimeInMins = pDSConfiguration == null ? new PdsConfiguration().ExpiryTimeInMins : pDSConfiguration.ExpiryTimeInMins;
            v_PatientHealthDataRepo = new PatientHealthDataRepository();
            v_PatientHealthDataApiService = new PatientHealthDataApiService(carelinkIdentity);
        }
        /// <summary>
        /// This method returns the heart rate data for the time period
        /// </summary>
        /// <returns>The heart rate data, from the cache or from the service.</returns>
        /// <param name="startDateUtc">Start date utc.</param>
        /// <param name="endDateUTC">End date utc.</param>
        public async Task<ApiResult<HeartRateResponse>> GetHeartRateInfoForTimePeriod(DateTime startDateUtc, DateTime endDateUTC)
        {
            HeartRateResponse cachedHeartRateResponse = null;
            try
            {
                // get cached data
                var averageHeartRateOnDateRange = v_PatientHealthDataRepo.GetAverageHeartRateOverRangeFromDatabase(startDateUtc, endDateUTC);
                if (averageHeartRateOnDateRange != null)
                {
                    // The cached record is turned into a response before the expiry check, so an
                    // expired record is still at hand as a fallback if the fetch below fails. A
                    // deserialization exception here jumps straight to the catch block without
                    // trying the service.
                    cachedHeartRateResponse = CreateHeartRateResponse(averageHeartRateOnDateRange);

                    if (!IsCacheDataExpired(DateTime.UtcNow, averageHeartRateOnDateRange.CreatedAtUtc, startDateUtc, endDateUTC))
                    {
                        Logger.Debug($"The cache heart rate data from time {startDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} to {endDateUTC.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} is exists");

                        var apiResult = new ApiResult<HeartRateResponse>() { Status = ApiCallStatus.Success, ResultData = cachedHeartRateResponse };
                        return await Task.FromResult(apiResult);
                    }

                    // Reached only when a cached record exists but has expired; a range with no
                    // cached record goes straight to the fetch without this event.
                    PellaRelAnalytics.TrackEvent("Patient Data Sharing", new Dictionary<string, string>() {
                        {"PDS_Expiration", "HeartRate Cached Data Expired" }
                    });    
                    Logger.Information($"The cache heart rate data from time {startDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} to {endDateUTC.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} is expired");
                }

                // fetch the data
                var heartRateResult = await v_PatientHealthDataApiService.FetchHeartRateForTimePeriod(startDateUtc, endDateUTC);

                // A Success status with null data is treated like a failure, so it neither
                // overwrites the cache nor is returned as it is.
                if (heartRateResult.Status == ApiCallStatus.Success && heartRateResult.ResultData != null)
                {
                    // Only successful, non-null results are cached, under the same start and end
                    // the lookup above used, so a later call with identical arguments finds this
                    // record.
                    v_PatientHealthDataRepo.CacheHeartRateResponse(startDateUtc, endDateUTC, heartRateResult.ResultData);
                    return heartRateResult;
                }
                else
                {
                    if (cachedHeartRateResponse != null) // return cached data if Api call failed or no data found
                    {
                        // The failed result keeps its own Status, so the caller sees the failure
                        // but still receives the stale data in ResultData.
                        heartRateResult.ResultData = cachedHeartRateResponse;
                        return heartRateResult;
                    }
                    else
                    {
                        // With neither usable fetched data nor any cached copy, the result is
                        // returned with no data at all.
                        heartRateResult.ResultData = null;
                    }
                }
                return heartRateResult;
            }
            catch (Exception ex)
            {
                // A faulted fetch task, including the empty-completion error from the API service,
                // also lands here. In that case the cached response built above is not returned;
                // only an error result with a BadRequest response is.
                Logger.Error(ex,"GetHeartRateInfo Exception {0}");
                var result = new ApiResult<HeartRateResponse>(ex, new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest));
                result.ResultData = null;
                return result;
            }
        }

        /// <summary>
        /// This method returns the active movement data for the time period.
        /// </summary>
        /// <returns>The active movement data, from the cache or from the service.</returns>
        /// <param name="startDateUtc">Start date utc.</param>
        /// <param name="endDateUtc">End date utc.</param>
        public async Task<ApiResult<LinqIIActiveMovementResponse>> GetActiveMomentForTimeperiod(DateTime startDateUtc, DateTime endDateUtc)
        {
            LinqIIActiveMovementResponse cachedActiveMovementResponse = null;
            try
            {                
                // get cached data
                var averageActiveMovementOnDateRange = v_PatientHealthDataRepo.GetAverageActiveMovementOverRangeFromDatabase(startDateUtc, endDateUtc);
                if (averageActiveMovementOnDateRange != null)
                {
                    // Built before the expiry check, as for heart rate, so an expired record can
                    // still serve as the fallback when the fetch fails.
                    cachedActiveMovementResponse = CreateActiveMovementResponse(averageActiveMovementOnDateRange);
                    if (!IsCacheDataExpired(DateTime.UtcNow, averageActiveMovementOnDateRange.CreatedAtUtc, startDateUtc, endDateUtc))
                    {
                        Logger.Debug($"The cache active movement data from time {startDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} to {endDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} is exists");

                        var apiResult = new ApiResult<LinqIIActiveMovementResponse>() { Status = ApiCallStatus.Success, ResultData = cachedActiveMovementResponse };
                        return await Task.FromResult(apiResult);
                    }

                    PellaRelAnalytics.TrackEvent("Patient Data Sharing", new Dictionary<string, string>() {
                        {"PDS_Expiration", "Activity Cached Data Expired" }
                    });                    
                    Logger.Information($"The cache active movement data from time {startDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} to {endDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} is expired");
                }

                // fetch the data
                var activeMomentResult = await v_PatientHealthDataApiService.FetchActiveMovementForTimePeriod(startDateUtc, endDateUtc);

                // As for heart rate, Success with null data falls through to the stale-cache
                // fallback instead of being cached.
                if (activeMomentResult.Status == ApiCallStatus.Success && activeMomentResult.ResultData != null)
                {
                    v_PatientHealthDataRepo.CacheActiveMovementResponse(startDateUtc, endDateUtc, activeMomentResult.ResultData);
                    return activeMomentResult;
                }
                else
                {
                    if (cachedActiveMovementResponse != null)
                    {
                        // Keeps the failure status while handing back the expired cached activity
                        // data.
                        activeMomentResult.ResultData = cachedActiveMovementResponse;
                        return activeMomentResult;
                    }
                    else
                    {
                        activeMomentResult.ResultData = null;
                    }
                }
                return activeMomentResult;
            }
            catch (Exception ex)
            {
                // Exceptions from the cache read, the JSON deserialization or a faulted fetch all
                // end here, and any cached response is dropped.
                Logger.Error(ex,"GetActiveMoment Exception {0}");
                var result = new ApiResult<LinqIIActiveMovementResponse>(ex, new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest));
                result.ResultData = null;
                return result;
            }
        }

        /// <summary>
        /// This method returns the transmission log dates for the time period
        /// </summary>
        /// <returns>The transmission log dates, from the cache or from the service.</returns>
        /// <param name="startDateUtc">Start date utc.</param>
        /// <param name="endDateUtc">End date utc.</param>
        public async Task<ApiResult<TransmissionsLogResponse>> GetTransmissionLogDatesForTimeperiod(DateTime startDateUtc, DateTime endDateUtc)
        {
            TransmissionsLogResponse cachedTransmissionLogResponse = null;
            try
            {                
                // get cached data
                var transmissionLogOnDateRange = v_PatientHealthDataRepo.GetTransmissionLogsOverRangeFromDatabase(startDateUtc, endDateUtc);
                if (transmissionLogOnDateRange != null)
                {
                    // Only the transmission dates are rebuilt from the cache. An expired record is
                    // kept for the fallback path below.
                    cachedTransmissionLogResponse = CreateTransmissionLogDatesResponse(transmissionLogOnDateRange);
                    if (!IsCacheDataExpired(DateTime.UtcNow, transmissionLogOnDateRange.CreatedAtUtc, startDateUtc, endDateUtc))
                    {
                        Logger.Debug($"The cache transmission data from time {startDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} to {endDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} is exists");

                        var apiResult = new ApiResult<TransmissionsLogResponse>() { Status = ApiCallStatus.Success, ResultData = cachedTransmissionLogResponse };
                        return await Task.FromResult(apiResult);
                    }

                    PellaRelAnalytics.TrackEvent("Patient Data Sharing", new Dictionary<string, string>() {
                        {"PDS_Expiration", "Transmission Cached Data Expired" }
                    });                      
                    Logger.Information($"The cache transmission data from time {startDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} to {endDateUtc.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture)} is expired");
                }

                // fetch the data
                var transmissionLogResults = await v_PatientHealthDataApiService.FetchTransmissionInfoForTimePeriod(startDateUtc, endDateUtc);

                if (transmissionLogResults.Status == ApiCallStatus.Success && transmissionLogResults.ResultData != null)
                {
                    // Caches the fetched dates under the requested range so the next identical
                    // request can be served without the gateway.
                    v_PatientHealthDataRepo.CacheTransmissionLogsResponse(startDateUtc, endDateUtc, transmissionLogResults.ResultData);
                    return transmissionLogResults;
                }
                else
                {
                    if (cachedTransmissionLogResponse != null)
                    {
                        // Keeps the failure status while returning the previously cached dates.
                        transmissionLogResults.ResultData = cachedTransmissionLogResponse;
                        return transmissionLogResults;
                    }
                    else
                    {
                        transmissionLogResults.ResultData = null;
                    }
                }
                return transmissionLogResults;
            }
            catch (Exception ex)
            {
                // As in the other Get methods, any exception yields an error result with null
                // data, even if a cached copy was read.
                Logger.Error(ex,"GetTransmissionLogDates Exception {0}");
                var result = new ApiResult<TransmissionsLogResponse>(ex, new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest));
                result.ResultData = null;
                return result;
            }
        }

        /// <summary>
        /// Returns false for ranges treated as settled, whatever the record's age. One such range
        /// lasts exactly 6 whole days and starts more than 14 days before today; the other is any
        /// other range ending on or before monthsBack. Otherwise the record expires once
        /// CreatedAtUtc plus the configured minutes is at or before utcNow. With 30 minutes, data
        /// created at 10:00 is still fresh at 10:29 and expired at 10:30.
        /// </summary>
        public bool IsCacheDataExpired(DateTime utcNow, DateTime dataCreatedUtc, DateTime startDateUtc, DateTime endDateUtc)
        {
            var range = endDateUtc - startDateUtc;
            // TimeSpan.Days truncates. A range from midnight on day 1 to 23:59 on day 7 spans 6
            // days 23:59 and counts, while a span of exactly 7 days does not.
            var isLast7days = range.Days == 6;

            // Last day of the month two months before utcNow, at midnight. When utcNow falls
            // anywhere in month M, this is the final day of month M-2. AddMonths handles the year
            // change, so month 1 gives the last day of month 11 of the previous year.
            DateTime monthsBack = new DateTime(utcNow.Date.AddMonths(-2).Year, utcNow.Date.AddMonths(-2).Month, DateTime.DaysInMonth(utcNow.Date.AddMonths(-2).Year, utcNow.Date.AddMonths(-2).Month));

            var isExpired = false;

            // Only the Date parts are compared, so times of day do not matter. A 7-day range
            // starting 15 days before today gives 15 > 14 and counts as settled, while one
            // starting 14 days back still expires by age.
            if ((isLast7days && (utcNow.Date - startDateUtc.Date).Days > 14) || (!isLast7days && endDateUtc.Date <= monthsBack))
            {
                isExpired = false;
            }
            else if (dataCreatedUtc.AddMinutes(_expiryTimeInMins) <= utcNow)
            {
                isExpired = true;
            }

            return isExpired;
        }

        /// <summary>
        /// Rebuilds the shape the service returns from the flat cache columns. HeartRateData is
        /// stored as JSON and read back with Newtonsoft, so a stored JSON null yields a null list.
        /// </summary>
        private HeartRateResponse CreateHeartRateResponse(HeartRateCache averageHeartRateOnDateRange)
        {
            var heartRateResponse = new HeartRateResponse();
            heartRateResponse.AverageHeartRateOverRange = new AverageHeartRate();
            heartRateResponse.AverageHeartRateOverRange.AverageDayHeartRate = averageHeartRateOnDateRange.DayTimeAverage;
            heartRateResponse.AverageHeartRateOverRange.AverageNightHeartRate = averageHeartRateOnDateRange.NightTimeAverage;
            heartRateResponse.HeartRateData = JsonConvert.DeserializeObject<List<HeartRateData>>(averageHeartRateOnDateRange.HeartRateDataJson);
            return heartRateResponse;
        }

        /// <summary>
        /// Same rebuild for activity: the average is copied across and the per-period data list
        /// comes back from its JSON column.
        /// </summary>
        private LinqIIActiveMovementResponse CreateActiveMovementResponse(ActiveMomentCache activeMomentCache)
        {
            var activeMovementResponse = new LinqIIActiveMovementResponse()
            {
                AverageActivityOverRange = activeMomentCache.ActiveMovementTime,
                ActivityData = JsonConvert.DeserializeObject<List<ActivityMovementData>>(activeMomentCache.ActiveMovementDataJson)
            };
            return activeMovementResponse;
        }

        /// <summary>
        /// Only the list of transmission dates is cached, so that list is all the rebuilt response
        /// carries.
        /// </summary>
        private TransmissionsLogResponse CreateTransmissionLogDatesResponse(TransmissionLogCache transmissionLogCache)
        {
            var transmissionLogResponse = new TransmissionsLogResponse()
            {
                TransmissionDates = JsonConvert.DeserializeObject<List<DateTime>>(transmissionLogCache.TransmissionLogDateListJson)
            };
            return transmissionLogResponse;
        }
    }
}
