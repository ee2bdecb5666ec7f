using System.Collections.Generic;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models
{
    /// <summary>
    /// Snapshot of the configuration in effect. Properties can only be set through the constructor,
    /// so replacing the configuration means building a new instance.
    /// </summary>
    public class CurrentConfiguration
    {
        /// <summary>
        /// Menu items that should be shown on the menu page.
        /// </summary>
        public List<MenuItem> MenuItems { get; private set; }

        /// <summary>
        /// Dashboard tiles that should be shown on the dashboard page.
        /// </summary>
        public List<NavigationItem> DashboardTiles { get; private set; }

        /// <summary>
        /// Enabled services in the application.
        /// </summary>
        public List<FeatureIdentifier> EnabledServices { get; private set; }

        /// <summary>
        /// BluetoothSettings configuration has the settings that are used the initialization point of the application.
        /// </summary>
        public BluetoothSetting BluetoothConfiguration { get; private set; }

        public CurrentConfiguration(
            List<MenuItem> menuItems,
            List<NavigationItem> dashboardTiles,
            List<FeatureIdentifier> enabledServices,
            BluetoothSetting bluetoothConfiguration)
        {
            // The lists are stored as given, not copied, so later changes to the caller's lists
            // show through here. Null arguments are kept as null.
            MenuItems = menuItems;
            DashboardTiles = dashboardTiles;
            EnabledServices = enabledServices;
            BluetoothConfiguration = bluetoothConfiguration;
        }
    }
}
