using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models;
using MenuItem = Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models.MenuItem;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration
{
    /// <summary>
    /// Gives the menu, dashboard, service and Bluetooth setup for the current login state and
    /// announces when the configuration changes.
    /// </summary>
    public interface IFeatureConfigurationService
    {
        /// <summary>
        /// Flag indicating if the server is updated with new feature configuration file
        /// Subscribe to this observable if you want to get notified with the change in feature configuration
        /// </summary>
        Subject<bool> UpdatedEnabledFeatures { get; set; }

        /// <summary>
        /// This determines menu items that should be shown on menu page.
        /// </summary>
        List<MenuItem> GetMenuItems( FlexConfigurationParameters configurationParameters, MenuContexts menuContext);

        /// <summary>
        /// This determines dashboard tiles that should be shown on dashboard page.
        /// </summary>
        List<NavigationItem> GetDashboardItems(FlexConfigurationParameters configurationParameters);

        /// <summary>
        /// Enabled softwares that needs to be loaded in dependency manager.
        /// </summary>
        Task<List<FeatureIdentifier>> GetEnabledServices(FlexConfigurationParameters configurationParameters);

        /// <summary>
        /// Fresh BluetoothSettings configuration for the current country.
        /// </summary>
        Task<BluetoothSetting> GetBluetoothConfiguration(FlexConfigurationParameters configurationParameters);

        /// <summary>
        /// Implemented this method because the client wants the details coming from this method as
        /// quickly as possible and doesnt want to get delayed due to sync operation.
        /// This method will reset the current configuration with the feature configuration retrieved
        /// from the persisted configuration file
        /// Returns true in case there is update in feature configuration and notifies the subscribers for
        /// the feature configuration.
        /// False if no change.
        /// </summary>
        Task<bool> GetCurrentConfigurationAndNotifyIfThereIsUpdate( FlexConfigurationParameters configurationParameters);

        /// <summary>
        /// Update the configurationParameters
        /// </summary>
        /// <param name="configurationParameters"></param>
        void UpdateFeatureConfigurationParameters(FlexConfigurationParameters configurationParameters);

        /// <summary>
        /// Get last synchronized feature configuration parameters
        /// </summary>
        /// <returns>configurationParameters</returns>
        FlexConfigurationParameters GetFeatureConfigurationParameters();

        /// <summary>
        /// Get enabled sub menu items from a menu list
        /// </summary>
        /// <param name="listOfSubMenuItems">Menu list</param>
        /// <returns></returns>
        List<MenuItem> GetEnabledSubMenuItems(List<MenuItem> listOfSubMenuItems);

        /// <summary>
        /// Method to notify the feature configuration subscribers
        /// </summary>
        void NotifyFeatureConfigurationSubscribers();

        /// <summary>
        /// This method returns the last updated time of the persistent configuration
        /// </summary>
        /// 
        /// <returns></returns>
        DateTime GetPersistentConfigurationLastUpdatedTime();

        /// <summary>
        /// Forced  synchronize of the feature configuration one after the other.
        /// version of the current configuration.
        /// </summary>
        /// <returns>Boolean indicating if there are updates to the feature configuration. (true/false)</returns>
        Task<bool> SynchronizeFeatureConfigurationAsync(CancellationToken cancellationToken, Action<bool> completionHandler);

        /// <summary>
        /// Synchronize of the feature configuration without blocking the calling thread. And returns asyn.
        /// </summary>
        /// <returns>Boolean indicating if there are updates to the feature configuration. (true/false)</returns>
        Task<bool> SynchronizeFeatureConfigurationAsync();

        /// <summary>
        /// Restore saved FlexConfigParameters.
        /// </summary>
        void RestoreSavedFlexConfigurationParametersFromDB();

        /// <summary>
        /// Handles the Logout call
        /// </summary>
        void HandleLogout();

        /// <summary>
        /// Reset the last updated time.
        /// </summary>
        void ResetLastUpdatedTime();

        /// <summary>
        /// Get Pds cofiguration object.
        /// </summary>
        /// <param name="configurationParameters">configurationParameters</param>
        /// <returns></returns>
        PdsConfiguration GetPDSConfiguration(FlexConfigurationParameters configurationParameters);
    }
}
