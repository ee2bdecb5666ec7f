using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    /// <summary>
    /// Shared base for dashboard tiles and menu entries, so both can be ordered and shown through
    /// the same fields.
    /// </summary>
    public class NavigationItem
    {
        public FeatureIdentifier ID { get; set; }

        /// <summary>
        /// Sort key within its list. Nothing here enforces unique or contiguous values.
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Tile name or Menu item text key, which will be used for localization
        /// </summary>
        public string TextKey { get; set; }

        /// <summary>
        /// Tile icon path or Menu item icon path
        /// </summary>
        public string IconPath { get; set; }

        /// <summary>
        /// The icon path for right-to-left languages.
        /// </summary>
        public string RTLIconPath { get; set; }

        /// <summary>
        /// A flag indicating if the network call has to be made
        /// </summary>
        public bool IsActiveNetworkNeeded { get; set; }

        /// <summary>
        /// A flag indicating if the tile interaction is enabled after first data transmit to device
        /// </summary>
        public bool EnableAfterFirstTransmit { get; set; }
    }
}
