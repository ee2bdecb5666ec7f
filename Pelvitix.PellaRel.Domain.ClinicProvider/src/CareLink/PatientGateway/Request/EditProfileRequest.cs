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

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request
{
    /// <summary>
    /// The patient gateway's error codes for a profile that it does not save.
    /// </summary>
    public enum EditProfileErrorCode
    {
        InvalidEmailFormat = 1,
        InvalidPhoneNumberFormat = 2,
        InvalidPhoneNumberLength = 3,
        InvalidCountryCodeFormat = 4,
    }
}
