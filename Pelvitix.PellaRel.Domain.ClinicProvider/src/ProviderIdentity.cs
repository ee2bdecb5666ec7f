namespace Pelvitix.PellaRel.Domain.ClinicProvider
{
    /// <summary>
    /// The identity of the patient with a clinic provider.
    /// </summary>
    public abstract class ProviderIdentity
    {
    }
}
