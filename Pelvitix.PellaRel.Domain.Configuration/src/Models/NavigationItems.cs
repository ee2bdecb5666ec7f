/*
 * Groups a version string with menu items and dashboard items, and NavigationItemDefinition holds
 * one instance of it.
 */
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    public class NavigationItems
    {
        public string ItemsVersion { get; set; }
        public List<MenuItem> MenuItems { get; set; }
        public List<NavigationItem> DashboardItems { get; set; }
    }
}
