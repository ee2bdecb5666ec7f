namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request
{
    /// <summary>
    /// The profile the patient saves; a null phone removes the phone.
    /// </summary>
    public class EditProfileRequest
    {
        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MobilePhone { get; set; }

        public string MobilePhoneCountryCode { get; set; }
    }
}
