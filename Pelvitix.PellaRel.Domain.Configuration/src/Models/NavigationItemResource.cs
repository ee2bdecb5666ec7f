/*
 * Wrapper that holds one FeatureResource under a property of the same name.
 */
namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class NavigationItemResource
    {
        public FeatureResource FeatureResource { get; set; }
    }
}
