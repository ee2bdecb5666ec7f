/*
 * Keeps the feature configuration document in secure storage and holds three parsed views of it in
 * memory. SynchronizeFeatureConfigurationAsync downloads the document, stores it with the current
 * time, and then calls GetCurrentConfigurationAndNotifyIfThereIsUpdate. That method parses the
 * stored text and signals UpdatedEnabledFeatures. The menu, dashboard and settings getters read
 * only the in-memory views, so they return empty lists or null settings until a stored document
 * has been loaded. The request parameters live in _parameters and in storage. They are restored
 * from storage at start and cleared at logout, together with the download time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models;
using MenuItem = Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models.MenuItem;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Serilog;

namespace Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration
{
    /// <summary>
    /// The feature configuration of the app. The configuration document is downloaded at most once
    /// per FeatureConfigIntervalHours, unless forced (the background download), and persisted with
    /// its download time and the last parameters.
    /// Menu items and dashboard tiles are given for the patient's device type: where the feature
    /// resource holds a text key or icon path, the value listed for that device type replaces it,
    /// and an item whose key has no value for the device type is not available.
    /// </summary>
    public class FeatureConfigurationService : IFeatureConfigurationService
    {
        /// <summary>
        /// Storage keys for the document, its download time, and the last parameters; they keep
        /// this state across app launches.
        /// </summary>
        private const string ConfigurationKey = "FeatureConfigurationJson";
        private const string LastUpdatedKey = "FeatureConfigurationLastUpdatedUtc";
        private const string ParametersKey = "FlexConfigurationParameters";

        private readonly IConfigurationDataProvider _configurationDataProvider;
        /// <summary>
        /// Serialises synchronizations. A second call waits for the first and then downloads again.
        /// </summary>
        private readonly SemaphoreSlim _synchronizeLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Null until the parameters are updated or restored. Synchronization then falls back to
        /// empty parameters.
        /// </summary>
        private FlexConfigurationParameters _parameters;
        /// <summary>
        /// The text and the device type that were last parsed. When both are unchanged, parsing and
        /// notification are skipped.
        /// </summary>
        private string _currentConfigurationJson;
        private DeviceType? _currentDeviceType;
        /// <summary>
        /// These start empty, so every getter works before any document is loaded.
        /// </summary>
        private NavigationItemDefinition _definition = new NavigationItemDefinition();
        private NavigationItemResource _resource = new NavigationItemResource();
        private FeatureSettings _settings = new FeatureSettings();

        /// <summary>
        /// Built on each use from the current global logger, so a logger configured later still
        /// takes effect.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(FeatureConfigurationService));

        public FeatureConfigurationService(IConfigurationDataProvider configurationDataProvider)
        {
            _configurationDataProvider = configurationDataProvider;
        }

        /// <summary>
        /// Emits true on every notification. Like any Subject, it does not replay earlier values to
        /// later subscribers.
        /// </summary>
        public Subject<bool> UpdatedEnabledFeatures { get; set; } = new Subject<bool>();

        /// <summary>
        /// Resolved from the container on each access, so the container must be ready before any
        /// call that touches storage.
        /// </summary>
        private static IKeyValueStorage Storage => Infrastructure.Utilities.ApplicationContainer.ApplicationContainer.Resolve<IKeyValueStorage>();

        public List<MenuItem> GetMenuItems(FlexConfigurationParameters configurationParameters, MenuContexts menuContext)
        {
            // Keeps the items whose contexts overlap the requested flags bitwise. For example, an
            // item with context A|B is listed for a request for B, and an item with a null Context
            // is never listed.
            return ForDevice(_definition.NavigationItems?.MenuItems, configurationParameters)
                .Where(item => item.Context != null && item.Context.Any(context => (context & menuContext) != 0))
                .ToList();
        }

        public List<NavigationItem> GetDashboardItems(FlexConfigurationParameters configurationParameters)
        {
            return ForDevice(_definition.NavigationItems?.DashboardItems, configurationParameters);
        }

        public Task<List<FeatureIdentifier>> GetEnabledServices(FlexConfigurationParameters configurationParameters)
        {
            var menuItems = ForDevice(_definition.NavigationItems?.MenuItems, configurationParameters);
            // Collects the IDs of the available menu items, of their available submenu items (one
            // level down only), and of the dashboard items. Distinct removes IDs that appear in
            // several places. Submenus of an unavailable menu item are never reached.
            var ids = menuItems.Select(item => item.ID)
                .Concat(menuItems.SelectMany(item => ForDevice(item.SubmenuItems, configurationParameters)).Select(item => item.ID))
                .Concat(GetDashboardItems(configurationParameters).Select(item => item.ID));
            return Task.FromResult(ids.Distinct().ToList());
        }

        public Task<BluetoothSetting> GetBluetoothConfiguration(FlexConfigurationParameters configurationParameters)
        {
            // Returns the setting from the last loaded document, which is null until one has been
            // loaded.
            return Task.FromResult(_settings.BluetoothSetting);
        }

        public Task<bool> GetCurrentConfigurationAndNotifyIfThereIsUpdate(FlexConfigurationParameters configurationParameters)
        {
            // The parameters are saved first, so they are stored even when nothing else changes.
            UpdateFeatureConfigurationParameters(configurationParameters);
            var json = Storage.GetSecureValue<string>(ConfigurationKey);
            // Returns false without changes when nothing is stored, or when the same text has
            // already been parsed for the same device type. If only the device type changes, the
            // document is parsed again and subscribers are notified.
            if (json == null || (json == _currentConfigurationJson && _currentDeviceType == configurationParameters.DeviceType))
            {
                return Task.FromResult(false);
            }

            // The same text is deserialised three times, and each type takes its own part of the
            // document.
            _definition = JsonConvert.DeserializeObject<NavigationItemDefinition>(json);
            _resource = JsonConvert.DeserializeObject<NavigationItemResource>(json);
            _settings = JsonConvert.DeserializeObject<FeatureSettings>(json);
            _currentConfigurationJson = json;
            _currentDeviceType = configurationParameters.DeviceType;
            Logger.Information("Feature configuration {Version} is in effect for {DeviceType}", _definition.NavigationItems?.ItemsVersion, configurationParameters.DeviceType);
            // Subscribers are notified only after all fields are set, so they read the new state.
            NotifyFeatureConfigurationSubscribers();
            return Task.FromResult(true);
        }

        public void UpdateFeatureConfigurationParameters(FlexConfigurationParameters configurationParameters)
        {
            _parameters = configurationParameters;
            // Persisted so that RestoreSavedFlexConfigurationParametersFromDB can reload the
            // parameters after a restart.
            Storage.PutSecureValue(configurationParameters, ParametersKey);
        }

        public FlexConfigurationParameters GetFeatureConfigurationParameters()
        {
            return _parameters;
        }

        public List<MenuItem> GetEnabledSubMenuItems(List<MenuItem> listOfSubMenuItems)
        {
            // Resolves against the stored parameters, and returns an empty list while none are
            // set.
            return ForDevice(listOfSubMenuItems, _parameters);
        }

        public void NotifyFeatureConfigurationSubscribers()
        {
            UpdatedEnabledFeatures.OnNext(true);
        }

        public DateTime GetPersistentConfigurationLastUpdatedTime()
        {
            return Storage.GetSecureValue<DateTime>(LastUpdatedKey);
        }

        public async Task<bool> SynchronizeFeatureConfigurationAsync(CancellationToken cancellationToken, Action<bool> completionHandler)
        {
            var result = false;
            // The lock is taken before the try block. A cancelled wait therefore throws without
            // releasing a lock it never held.
            await _synchronizeLock.WaitAsync(cancellationToken);
            try
            {
                // When no parameters are set, the empty fallback is passed on at 499 and becomes
                // the stored parameters.
                var parameters = _parameters ?? new FlexConfigurationParameters();
                var response = await _configurationDataProvider.GetFeatureConfigurationAsync(parameters, cancellationToken);
                // Only an OK response with non-blank content replaces the stored document.
                // Otherwise the document and the download time stay as they were, so the next
                // timed synchronization tries again.
                if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrWhiteSpace(response.ResponseContent))
                {
                    // The document is stored before its time and before parsing. The result is
                    // true only when the parse finds a change.
                    Storage.PutSecureValue(response.ResponseContent, ConfigurationKey);
                    Storage.PutSecureValue(DateTime.UtcNow, LastUpdatedKey);
                    result = await GetCurrentConfigurationAndNotifyIfThereIsUpdate(parameters);
                }
                else
                {
                    Logger.Warning("Feature configuration download failed with {StatusCode}", response.StatusCode);
                }
            }
            finally
            {
                _synchronizeLock.Release();
            }

            // The handler runs after the lock is released. It is not reached when an exception
            // escapes, such as a cancellation.
            completionHandler?.Invoke(result);
            return result;
        }

        /// <summary>
        /// Downloads the configuration unless it was downloaded within FeatureConfigIntervalHours;
        /// the forced synchronization above always downloads it.
        /// </summary>
        public Task<bool> SynchronizeFeatureConfigurationAsync()
        {
            // With an interval of H hours, a download at 08:00 blocks further downloads until H
            // hours after 08:00. After ResetLastUpdatedTime, MinValue plus H lies in the past, so
            // the download goes ahead.
            if (GetPersistentConfigurationLastUpdatedTime().AddHours(Constants.FeatureConfigIntervalHours) > DateTime.UtcNow)
            {
                Logger.Debug("Feature configuration was synchronized within {Hours} hours", Constants.FeatureConfigIntervalHours);
                return Task.FromResult(false);
            }

            return SynchronizeFeatureConfigurationAsync(CancellationToken.None, null);
        }

        public void RestoreSavedFlexConfigurationParametersFromDB()
        {
            _parameters = Storage.GetSecureValue<FlexConfigurationParameters>(ParametersKey);
        }

        public void HandleLogout()
        {
            // Parameters are cleared both in memory and in storage, and the download time is
            // reset. The stored document and the parsed views are kept.
            _parameters = null;
            Storage.PutSecureValue<FlexConfigurationParameters>(null, ParametersKey);
            ResetLastUpdatedTime();
        }

        public void ResetLastUpdatedTime()
        {
            Storage.PutSecureValue(DateTime.MinValue, LastUpdatedKey);
        }

        public PdsConfiguration GetPDSConfiguration(FlexConfigurationParameters configurationParameters)
        {
            return _settings.PdsConfiguration;
        }

        /// <summary>
        /// Returns the items available for the device type, sorted by DisplayIndex, with their text
        /// key and icon path resolved. An item is dropped if either value resolves to null. Each
        /// kept item is a JSON round-trip copy, so the loaded definition keeps its original keys
        /// and a later call for another device type resolves them afresh. Null items or null
        /// parameters give an empty list.
        /// </summary>
        private List<T> ForDevice<T>(List<T> items, FlexConfigurationParameters parameters) where T : NavigationItem
        {
            if (items == null || parameters == null)
            {
                return new List<T>();
            }

            var available = new List<T>();
            foreach (var item in items.OrderBy(item => item.DisplayIndex))
            {
                var textKey = ResourceFor(item.TextKey, parameters.DeviceType);
                var iconPath = ResourceFor(item.IconPath, parameters.DeviceType);
                if (textKey != null && iconPath != null)
                {
                    // The copy holds only what JSON serialisation carries.
                    var copy = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(item));
                    copy.TextKey = textKey;
                    copy.IconPath = iconPath;
                    available.Add(copy);
                }
            }

            return available;
        }

        /// <summary>
        /// The value the feature resource lists for the device type under the key, the key itself
        /// when the resource does not hold it, and null when no value is listed for the device type.
        /// </summary>
        private string ResourceFor(string key, DeviceType deviceType)
        {
            // The key is returned unchanged when the resource map is missing or does not contain
            // it. A null key stays null, so an item without a text key or icon path is dropped at
            // 564.
            if (key == null || _resource.FeatureResource?.FeatureId == null || !_resource.FeatureResource.FeatureId.TryGetValue(key, out var values))
            {
                return key;
            }

            // Takes the first entry whose device-type list contains the enum's name, compared
            // without regard to case. If no entry matches, or the matching entry's DeviceValue is
            // null, the result is null and the item is unavailable.
            return values.FirstOrDefault(value => value.ListOfDeviceType?.Contains(deviceType.ToString(), StringComparer.OrdinalIgnoreCase) == true)?.DeviceValue;
        }

        /// <summary>
        /// The settings of the downloaded document; the same document holds the navigation item
        /// definition and its feature resource.
        /// </summary>
        private class FeatureSettings
        {
            public BluetoothSetting BluetoothSetting { get; set; }

            public PdsConfiguration PdsConfiguration { get; set; }
        }
    }
}
