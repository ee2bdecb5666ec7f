namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request
{
    /// <summary>
    /// What the app sends the patient gateway to sign a patient in.
    /// </summary>
    public class SignInRequest
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public int MobileAppId { get; set; }

        public string PushToken { get; set; }
    }
}
