/*
 * Turns the single-value observables returned by ICareLinkGateways into Tasks for heart rate,
 * active movement and transmission log data. Each Fetch method formats its range as invariant
 * yyyy-MM-dd strings and subscribes once to the matching gateway call with the stored identity. It
 * completes a TaskCompletionSource from the emitted value or from an error, or with an
 * InvalidOperationException when the sequence ends empty. The subscription handle is not kept, so
 * the returned Task is the caller's only link to the request.
 */
using System;
using System.Globalization;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using Serilog.Context;
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services
{
    public class PatientHealthDataApiService
    {
        #region Dependencies        
        /// <summary>
        /// Gateway used by all three Fetch methods; it comes from the constructor argument, or from
        /// ApplicationContainer when that argument is null.
        /// </summary>
        private readonly ICareLinkGateways v_CareLinkGateways;
        /// <summary>
        /// Passed unchanged with every gateway call and not checked for null here.
        /// </summary>
        private readonly CareLinkIdentity _careLinkIdentity;
        #endregion

        #region Logging fields        
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(PatientHealthDataApiService));
        #endregion

        #region Constructors
        /// <summary>
        /// The optional gateway lets a caller supply its own ICareLinkGateways.
        /// PatientHealthDataProvider passes only the identity, so there the container resolves it.
        /// </summary>
        public PatientHealthDataApiService(CareLinkIdentity careLinkIdentity, ICareLinkGateways careLinkGateways = null)
        {            
            v_CareLinkGateways = careLinkGateways;
            if (v_CareLinkGateways == null)
            {
                v_CareLinkGateways = ApplicationContainer.Resolve<ICareLinkGateways>();
            }
            _careLinkIdentity = careLinkIdentity;
        }
        
        #endregion

        /// <summary>
        /// Asynchronously get heart rate data
        /// </summary>
        /// <param name="startDateUtc">start UTC Date</param>
        /// <param name="endDateUtc">end UTC Date</param>
        /// <returns></returns>
        public Task<ApiResult<HeartRateResponse>> FetchHeartRateForTimePeriod(DateTime startDateUtc, DateTime endDateUtc)
        {
            // The DateTime is formatted as given, with no conversion to UTC, and the time of day
            // is dropped. A start at 23:30 and one at 00:10 on the same day become the same
            // string, so the gateway only ever receives whole-day bounds.
            var startDate = startDateUtc.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            var endDate = endDateUtc.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Logger.Debug($"Fetching heart rate data for {startDate} to {endDate}");

            var HeartRateTaskCompSrc = new TaskCompletionSource<ApiResult<HeartRateResponse>>();

            v_CareLinkGateways.GetHeartRateData(_careLinkIdentity, startDate, endDate)
                        .Subscribe(
                            heartRateResults =>
                            {
                                // SetResult throws if the observable emits a second value. A failing
                                // observable, or one that completes without a value, faults the task.
                                HeartRateTaskCompSrc.SetResult(heartRateResults);
                            },
                            ex => HeartRateTaskCompSrc.TrySetException(ex),
                            () => HeartRateTaskCompSrc.TrySetException(new InvalidOperationException("The sequence completed without a value."))
                       );
            // Returned at once; an awaiting caller resumes when the observable calls one of the
            // three callbacks above.
            return HeartRateTaskCompSrc.Task;
        }

        /// <summary>
        /// Asynchronously get active movement data
        /// </summary>
        /// <param name="startDateUtc">start UTC Date</param>
        /// <param name="endDateUtc">end UTC Date</param>
        /// <returns></returns>
        public Task<ApiResult<LinqIIActiveMovementResponse>> FetchActiveMovementForTimePeriod(DateTime startDateUtc, DateTime endDateUtc)
        {
            var startDate = startDateUtc.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            var endDate = endDateUtc.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Logger.Debug($"Fetching active movement data for {startDate} to {endDate}");

            var activeMovementTaskCompSrc = new TaskCompletionSource<ApiResult<LinqIIActiveMovementResponse>>();

            // The same single-value contract applies as for heart rate: an error or empty
            // completion faults the task.
            v_CareLinkGateways.GetLinqIIActivityData(_careLinkIdentity, startDate, endDate)
                        .Subscribe(
                            activeMomentResult =>
                            {
                                // Once a value has completed the task, the later completion
                                // callback's TrySetException returns false and leaves the result
                                // in place.
                                activeMovementTaskCompSrc.SetResult(activeMomentResult);
                            },
                            ex => activeMovementTaskCompSrc.TrySetException(ex),
                            () => activeMovementTaskCompSrc.TrySetException(new InvalidOperationException("The sequence completed without a value."))
                       );
            return activeMovementTaskCompSrc.Task;
        }

        /// <summary>
        /// Asynchronously get transmission log data
        /// </summary>
        /// <param name="startDateUtc">start UTC Date</param>
        /// <param name="endDateUtc">end UTC Date</param>
        /// <returns></returns>
        public Task<ApiResult<TransmissionsLogResponse>> FetchTransmissionInfoForTimePeriod(DateTime startDateUtc, DateTime endDateUtc)
        {
            var startDate = startDateUtc.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            var endDate = endDateUtc.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Logger.Debug($"Fetching transmission log data for {startDate} to {endDate}");

            var transmissionLogTaskCompSrc = new TaskCompletionSource<ApiResult<TransmissionsLogResponse>>();

            // The same single-value contract applies as for heart rate: an error or empty
            // completion faults the task.
            v_CareLinkGateways.GetTransmissionsLog(_careLinkIdentity, startDate, endDate)
                        .Subscribe(
                            transmissionLogResults =>
                            {
                                transmissionLogTaskCompSrc.SetResult(transmissionLogResults);
                            },
                            ex => transmissionLogTaskCompSrc.TrySetException(ex),
                            () => transmissionLogTaskCompSrc.TrySetException(new InvalidOperationException("The sequence completed without a value."))
                       );

            // GetTransmissionLogDatesForTimeperiod awaits this Task, so a fault set here surfaces
            // in that method's catch block.
            return transmissionLogTaskCompSrc.Task;
        }

    }
}
