namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// The patient gateway's answer to a profile request: the profile and the patient's mLife
    /// message box.
    /// </summary>
    public class UserProfile
    {
        public ProfileData ProfileData { get; set; }

        public string PatientId { get; set; }

        public string MessageBoxId { get; set; }

        public string TenantId { get; set; }
    }
}
