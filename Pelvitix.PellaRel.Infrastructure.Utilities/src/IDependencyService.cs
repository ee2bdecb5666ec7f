namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    /// <summary>
    /// Seam over the resolver so callers can substitute their own lookup.
    /// </summary>
    public interface IDependencyService
    {
        /// <summary>
        /// Getting Interface Implementation
        /// </summary>
        T Get<T>() where T : class;
    }
}
