/*
 * Declares asynchronous fetches of heart rate, active movement and transmission log data. Each
 * takes a UTC start and end date and returns its response wrapped in an ApiResult.
 */
using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing
{
    public interface IPatientHealthDataProvider
    {
        Task<ApiResult<HeartRateResponse>> GetHeartRateInfoForTimePeriod(DateTime startDateUtc, DateTime endDateUTC);

        Task<ApiResult<LinqIIActiveMovementResponse>> GetActiveMomentForTimeperiod(DateTime startDateUtc, DateTime endDateUtc);

        Task<ApiResult<TransmissionsLogResponse>> GetTransmissionLogDatesForTimeperiod(DateTime startDateUtc, DateTime endDateUtc);
    }
}
