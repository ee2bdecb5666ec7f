namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    /// <summary>
    /// This is the contract for the config json files which will be served by API or local root folder.
    /// </summary>
    public class NavigationItemDefinition
    {
        /// <summary>
        /// Single wrapper property, matching the root object of the served or local configuration
        /// json.
        /// </summary>
        public NavigationItems NavigationItems { get; set; }
    }
}
