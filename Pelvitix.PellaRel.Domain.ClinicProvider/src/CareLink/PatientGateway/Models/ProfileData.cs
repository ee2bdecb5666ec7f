namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models
{
    /// <summary>
    /// The patient's profile as the patient gateway keeps it.
    /// </summary>
    public class ProfileData
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string FullName => $"{FirstName} {LastName}".Trim();

        public string EmailAddress { get; set; }

        public string MobilePhone { get; set; }

        public string MobilePhoneCountryCode { get; set; }
    }
}
