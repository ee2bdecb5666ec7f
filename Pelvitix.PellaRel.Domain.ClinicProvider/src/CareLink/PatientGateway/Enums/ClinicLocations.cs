namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums
{
    /// <summary>
    /// The region of the patient's clinic.
    /// </summary>
    public enum ClinicLocations
    {
        UNKNOWN,
        NorthAmericaMasked,
        EuropeMasked,
        NewZealandMasked,
    }
}
