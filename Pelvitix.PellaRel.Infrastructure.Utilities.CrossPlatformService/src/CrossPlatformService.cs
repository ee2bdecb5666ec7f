using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Common;
using System.Net.Sockets;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService
{
    /// <summary>
    /// Enums for Device Platform
    /// </summary>
    public enum DevicePlatformInfo
    {
        /// <summary>
        /// Android
        /// </summary>
        Android,
        /// <summary>
        /// iOS
        /// </summary>
        iOS,
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown
    }

    /// <summary>
    /// ICrossPlatformService
    /// </summary>
    public interface ICrossPlatformService
    {
        /// <summary>
        /// Get App info version
        /// </summary>
        /// <returns>appInfo</returns>
        string GetAppVersionInfo();

        /// <summary>
        /// Registers the event handler.
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="eventHandler">EventHandler</param>
        void RegisterEventHandler<T>(EventHandler<T> eventHandler) where T : class;

        /// <summary>
        /// Unregisters the event handler.
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="eventHandler">EventHandler</param>
        void UnRegisterEventHandler<T>(EventHandler<T> eventHandler) where T : class;

        /// <summary>
        /// To get Device info
        /// </summary>
        /// <returns>Device info</returns>
        DevicePlatformInfo GetDevicePlatformInfo();

        /// <summary>
        /// To get Application Document Directory
        /// </summary>
        /// <returns>Application Document Directory</returns>
        string GetAppDocumentDirectoryPath();

        /// <summary>
        /// To Get Application Version
        /// </summary>
        /// <returns>Application Version</returns>
        Version GetApplicationVersion();

        /// <summary>
        /// To Get Operating System Version
        /// </summary>
        /// <returns>System.version</returns>
        Version GetOperatingSystemVersion();

        /// <summary>
        /// To Get Operating System Version as String
        /// </summary>
        /// <returns>String</returns>
        string GetOperatingSystemVersionString();

        /// <summary>
        /// Get Mobile Platform type
        /// </summary>
        MobilePlatform GetMobilePlatform();

        /// <summary>
        /// To Get Device Model Number
        /// </summary>
        /// <returns>Model name</returns>
        string GetModelName();

        /// <summary>
        /// To Get Manufacturer Name
        /// </summary>
        /// <returns>Manufacturer name</returns>
        string GetManufacturerName();

        /// <summary>
        /// To Show Setting UI
        /// </summary>
        void ShowSettingsUI();

        /// <summary>
        /// Gets the network access information.
        /// </summary>
        /// <returns>NetworkAccess.</returns>
        NetworkAccess GetNetworkAccessInfo();

        /// <summary>
        /// Invokes the on main thread.
        /// </summary>
        /// <param name="action">The action.</param>
        void InvokeOnMainThread(Action action);

        /// <summary>
        /// Open Filestream for appachage file.
        /// </summary>
        /// <param name="filename">path for file.</param>
        /// <returns>Task.</returns>
        Task<Stream> OpenAppPackageFileAsync(string filename);

        /// <summary>
        /// Open native default browser.
        /// </summary>
        /// <param name="uri">url path.</param>
        /// <returns>Task.</returns>
        Task<bool> OpenDefaultBrowser(Uri uri);

        /// <summary>
        /// Open appstore or google store on mobile device.
        /// </summary>
        /// <param name="url">app url.</param>
        /// <returns>Task.</returns>
        Task<bool> OpenAppStoreOrGoogleStore(string url);

        /// <summary>
        /// To check remote response.
        /// </summary>
        /// <param name="host">host.</param>
        /// <param name="port">port</param>
        /// <param name="timeout">time out.</param>
        /// <returns>Task.</returns>
        Task<bool> IsRemoteReachable(string host, int port, int timeout);

        /// <summary>
        /// Shares the content
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns>return task bool</returns>
        Task<bool> ShareContent(string content);

        /// <summary>
        /// Gets the battery percentage.
        /// </summary>
        /// <returns>BatteryStatus battery percentage</returns>
        double GetBatteryPercentage();

        /// <summary>
        /// Gets the battery state.
        /// </summary>
        /// <returns>BatteryStatus battery state</returns>
        string GetBatteryState();

        /// <summary>
        /// Gets the battery power source.
        /// </summary>
        /// <returns>BatteryStatus power source</returns>
        string GetBatteryPowerSource();

        /// <summary>
        /// Gets the type of the mobile device.
        /// </summary>
        /// <returns>The mobile device type.</returns>
        MobileDeviceType GetMobileDeviceType();

        /// <summary>
        /// Gets the type of the network for profile.
        /// </summary>
        /// <param name="profile">The profile.</param>
        /// <returns>Network type for for device.</returns>
        string GetNetworkTypeFor(ConnectionProfile profile);

        /// <summary>
        /// Determines whether the dark mode or not
        /// </summary>
        /// <returns>dark mode</returns>
        bool IsDarkModeEnabled();

        /// <summary>
        /// Opens the phone dialer.
        /// </summary>
        /// <param name="phoneNumber">phone number to be dialed</param>
        void OpenPhoneDialer(string phoneNumber);
    }

    /// <summary>
    /// CrossPlatformService
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CrossPlatformService : ICrossPlatformService
    {
        /// <inheritdoc/>
        public string GetAppVersionInfo()
        {
            return AppInfo.VersionString;
        }

        /// <inheritdoc/>
        public DevicePlatformInfo GetDevicePlatformInfo()
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                return DevicePlatformInfo.Android;
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                return DevicePlatformInfo.iOS;
            }
            else
            {
                return DevicePlatformInfo.Unknown;
            }
        }

        /// <inheritdoc/>
        public Version GetApplicationVersion()
        {
            return AppInfo.Version;
        }

        /// <inheritdoc/>
        public Version GetOperatingSystemVersion()
        {
            return DeviceInfo.Version;
        }

        /// <inheritdoc />
        public double GetBatteryPercentage()
        {
            return Battery.ChargeLevel;
        }

        /// <inheritdoc />
        public string GetBatteryState()
        {
            return Battery.State.ToString();
        }

        /// <inheritdoc />
        public string GetBatteryPowerSource()
        {
            return Battery.PowerSource.ToString();
        }

        /// <inheritdoc/>
        public string GetManufacturerName()
        {
            return DeviceInfo.Manufacturer;
        }

        /// <inheritdoc/>
        public string GetOperatingSystemVersionString()
        {
            return DeviceInfo.VersionString;
        }

        /// <inheritdoc/>
        public MobilePlatform GetMobilePlatform()
        {
            return DeviceInfo.Platform == DevicePlatform.Android ? MobilePlatform.Android : MobilePlatform.iOS;
        }

        /// <summary>
        /// Method to determine the device type
        /// </summary>
        /// <returns>Mobile device type</returns>
        public MobileDeviceType GetMobileDeviceType()
        {
            return DeviceInfo.Idiom == DeviceIdiom.Phone ? MobileDeviceType.Phone : MobileDeviceType.Tablet;
        }

        /// <summary>
        /// To Findout network type
        /// </summary>
        /// <param name="profile">Connection profile</param>
        /// <returns> network mode</returns>
        public string GetNetworkTypeFor(ConnectionProfile profile)
        {
            return Connectivity.ConnectionProfiles.Contains(profile) ? PellaRelConstants.CommonDigit1 : PellaRelConstants.CommonDigit2;
        }

        /// <inheritdoc/>
        public string GetModelName()
        {
            return DeviceInfo.Model;
        }

        /// <summary>
        /// To Show Setting UI
        /// </summary>
        public void ShowSettingsUI()
        {
            AppInfo.ShowSettingsUI();
        }

        /// <inheritdoc/>
        public NetworkAccess GetNetworkAccessInfo()
        {
            return Connectivity.NetworkAccess;
        }

        /// <summary>
        /// Registers the event handler.
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="eventHandler">EventHandler</param>
        public void RegisterEventHandler<T>(EventHandler<T> eventHandler) where T : class
        {
            if (eventHandler != null)
            {
                if (typeof(T).Name.Equals(typeof(ConnectivityChangedEventArgs).Name))
                {
                    Connectivity.ConnectivityChanged += eventHandler as EventHandler<ConnectivityChangedEventArgs>;
                }
                else if (typeof(T).Name.Equals(typeof(EnergySaverStatusChangedEventArgs).Name))
                {
                    Battery.EnergySaverStatusChanged += eventHandler as EventHandler<EnergySaverStatusChangedEventArgs>;
                }
            }
        }

        /// <summary>
        /// Unregisters the event handler.
        /// </summary>
        /// <typeparam name="T">Generic Type</typeparam>
        /// <param name="eventHandler">EventHandler</param>
        public void UnRegisterEventHandler<T>(EventHandler<T> eventHandler) where T : class
        {
            if (eventHandler != null)
            {
                if (typeof(T).Name.Equals(typeof(ConnectivityChangedEventArgs).Name))
                {
                    var handler = eventHandler as EventHandler<ConnectivityChangedEventArgs>;
                    if (handler != null)
                    {
                        Connectivity.ConnectivityChanged -= handler;
                    }
                }
                else if (typeof(T).Name.Equals(typeof(EnergySaverStatusChangedEventArgs).Name))
                {
                    var handler = eventHandler as EventHandler<EnergySaverStatusChangedEventArgs>;
                    if (handler != null)
                    {
                        Battery.EnergySaverStatusChanged -= handler;
                    }
                }
            }
        }

        /// <inheritdoc/>
        public void InvokeOnMainThread(Action action)
        {
            MainThread.BeginInvokeOnMainThread(action);
        }

        /// <inheritdoc/>
        public Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            return FileSystem.OpenAppPackageFileAsync(filename);
        }

        /// <inheritdoc/>
        public async Task<bool> OpenDefaultBrowser(Uri uri)
        {
            await Browser.OpenAsync(uri, BrowserLaunchMode.External);
            return true;
        }

        /// <inheritdoc/>
        public async Task<bool> OpenAppStoreOrGoogleStore(string url)
        {
            var canOpen = Launcher.CanOpenAsync(url).Result;
            if (canOpen)
            {
                await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
            }

            return canOpen;
        }

        /// <inheritdoc/>
        public Task<bool> IsRemoteReachable(string host, int port, int timeout)
        {
            return Task.Run(async () =>
            {
                // A TCP connection that opens within the timeout (milliseconds) counts as reachable.
                using var client = new TcpClient();
                try
                {
                    await client.ConnectAsync(host, port).WaitAsync(TimeSpan.FromMilliseconds(timeout));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <inheritdoc/>
        public string GetAppDocumentDirectoryPath()
        {
           return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <inheritdoc/>
        public async Task<bool> ShareContent(string content)
        {
            await Share.RequestAsync(content);
            return true;
        }

        /// <inheritdoc />
        public bool IsDarkModeEnabled()
        {
            try
            {
                return AppInfo.RequestedTheme == AppTheme.Dark;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Open phone dialer.
        /// </summary>
        /// <param name="phoneNumber">phone number to be dialed</param>
        public void OpenPhoneDialer(string phoneNumber)
        {
            PhoneDialer.Open(phoneNumber);
        }
    }
}
