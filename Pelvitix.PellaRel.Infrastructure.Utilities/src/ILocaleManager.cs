namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    /// <summary>
    /// Resolves localized text through platform resources by name. Plural selection depends on
    /// quantity, so zero, one and many may return different strings for the same resource name.
    /// </summary>
    public interface ILocaleManager
    {
        /// <summary>
        /// Allows getting the plural string according to a resource name
        /// </summary>
        /// <param name="resourceName">The resource name</param>
        /// <param name="quantity">Number of items</param>
        /// <returns>The plural string</returns>
        string GetPluralByResourceName(string resourceName, int quantity);

        /// <summary>
        /// Get string according to a given key resource
        /// </summary>
        /// <param name="key">Given key</param>
        /// <returns>Return the translated string according to givne key</returns>
        string ResolveStringByResourceName(string key);
    }
}
