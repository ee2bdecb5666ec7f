namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink
{
    /// <summary>
    /// The signed-in patient as the patient gateway knows them: the patient id, the token the
    /// gateway issued, and the base URL of the patient's mLife inbox.
    /// </summary>
    public class CareLinkIdentity : ProviderIdentity
    {
        public string PatientId { get; set; }

        public string AccessToken { get; set; }

        public string MLifeBaseUrl { get; set; }
    }
}
