using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class MenuItem : NavigationItem
    {
        /// <summary>
        /// The submenu item has sub text information under it.
        /// </summary>
        public string SubTextKey { get; set; }

        /// <summary>
        /// These are the submenu items attached to the menu items.
        /// </summary>
        public List<MenuItem> SubmenuItems { get; set; }

        /// <summary>
        /// Context contexts are used to determine which menu items need to be displayed for the application.
        /// </summary>
        public List<MenuContexts> Context { get; set; }

        public MenuItem()
        {
            // Starts as an empty string rather than null, so a menu item with no sub text can be
            // read without a null check. SubmenuItems and Context stay null until set.
            this.SubTextKey = string.Empty;
        }
    }
}
