/*
 * Local cache contract for patient health data. Heart rate, active movement and transmission logs
 * each get one method that stores a response for a date range and reports whether the write
 * succeeded. Each also gets one method that returns the stored row whose range matches exactly, or
 * null.
 */
using System;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Model;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services
{
    public interface IPatientHealthDataRepository
    {
        HeartRateCache GetAverageHeartRateOverRangeFromDatabase(DateTime startDate, DateTime endDate);

        bool CacheHeartRateResponse(DateTime startDate, DateTime endDate, HeartRateResponse response);

        bool CacheActiveMovementResponse(DateTime startDate, DateTime endDate, LinqIIActiveMovementResponse response);

        ActiveMomentCache GetAverageActiveMovementOverRangeFromDatabase(DateTime startDate, DateTime endDate);

        TransmissionLogCache GetTransmissionLogsOverRangeFromDatabase(DateTime startDate, DateTime endDate);

        bool CacheTransmissionLogsResponse(DateTime startDate, DateTime endDate, TransmissionsLogResponse response);
    }
}
