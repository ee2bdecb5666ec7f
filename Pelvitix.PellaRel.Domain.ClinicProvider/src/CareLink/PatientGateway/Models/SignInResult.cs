using System;

using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// The patient gateway's answer to a sign-in: the call's outcome, the patient's account and how
    /// far the patient's monitor is set up.
    /// </summary>
    public class SignInResult : BasicApiResult
    {
        public DeviceCommunicationStatus DeviceCommStatus { get; set; }

        public string PatientId { get; set; }

        public string AccessToken { get; set; }

        public string DeviceSerialNumber { get; set; }

        public DeviceType DeviceType { get; set; }

        public Guid DeviceCommunicationId { get; set; }

        public Guid MobileAppRegistrationId { get; set; }

        public bool IsPatientEnrolled { get; set; }

        public bool IsUserAccountNameConfirmed { get; set; }
    }
}
