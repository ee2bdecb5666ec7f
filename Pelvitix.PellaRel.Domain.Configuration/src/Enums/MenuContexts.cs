using System;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums
{
    [Flags]
    public enum MenuContexts
    {
        /// <summary>
        /// Values are powers of two so they can be combined with bitwise OR. A new context needs
        /// the next free bit, here 32. None is no context: no menu items.
        /// </summary>
        None = 0,
        Unauthorized = 1,
        AuthorizedWaiting = 2,
        AuthorizedFull = 4,
        ManageAccountChange = 8,
        /// <summary>
        /// The items of the settings screen.
        /// </summary>
        SettingsCard = 16,
    }
}
