/*
 * Holds a string value together with one device type string.
 */
namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class MenuTextAndIconPath
    {
        public string Value { get; set; }
        public string DeviceType { get; set; }
    }
}
