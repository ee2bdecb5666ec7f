using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// The patient gateway's answer to a sign-in: the call's outcome and how far the patient's
    /// monitor is set up.
    /// </summary>
    public class SignInResult : BasicApiResult
    {
        public DeviceCommunicationStatus DeviceCommStatus { get; set; }
    }
}
