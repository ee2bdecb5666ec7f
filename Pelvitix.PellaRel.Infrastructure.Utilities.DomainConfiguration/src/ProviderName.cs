namespace Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration.Cartridges
{
    /// <summary>
    /// Provider name.
    /// </summary>
    public enum ProviderName
    {
        /// <summary>
        /// CareLink provider message.
        /// </summary>
        CareLink,
    }
}
