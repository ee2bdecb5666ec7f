namespace Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices
{
    /// <summary>
    /// State of one phone setting in <see cref="PlatformStatus"/>.
    /// </summary>
    public enum PlatfomStatuses
    {
        /// <summary>
        /// Not determined yet.
        /// </summary>
        Initial,

        /// <summary>
        /// On, or granted.
        /// </summary>
        Enabled,

        /// <summary>
        /// Off, or denied.
        /// </summary>
        Disabled,
    }
}
