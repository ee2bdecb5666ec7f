namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums
{
    /// <summary>
    /// Where the patient's symptom marking with the monitor stands.
    /// </summary>
    public enum SymptomMarkingStatus
    {
        No,
        Pending,
        Active,
        JustFixed,
    }
}
