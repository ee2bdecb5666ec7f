namespace Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration.Cartridges
{
    /// <summary>
    /// Cartridge status.
    /// </summary>
    public enum CartridgeStatus
    {
        /// <summary>
        /// Status for a new cartridge being created.
        /// </summary>
        New,

        /// <summary>
        /// Status for cartridge as update when the cartridge is already synced.
        /// </summary>
        Updated,

        /// <summary>
        /// Status for cartridge as deleted when the cartridge already synced, but no longer needed to sync.
        /// </summary>
        Deleted,
    }
}
