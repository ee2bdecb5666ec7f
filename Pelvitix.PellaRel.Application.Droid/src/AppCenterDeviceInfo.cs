/*
 * Builds the device and app description that App Center analytics expects. It fills an
 * AppCenterDevice from fixed SDK identifiers, the cross-platform service, Android Build fields,
 * and the main activity's window manager, package manager and telephony service. When one of these
 * sources is missing, its fields stay unset and a message is logged. Any exception stops the
 * filling, but the partly filled object is still returned. The class also exposes the configured
 * Android App Center key and the main activity's install id.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Android.Content.PM;
using Android.OS;
using Android.Telephony;
using Android.Util;
using Android.Views;

using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Microsoft.AppCenter;
using Serilog;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.App.Application;

using Java.Util;

namespace Pelvitix.PellaRel.Application.Droid
{
    public class AppCenterDeviceInfo : IAppCenterDeviceInfo
    {
        private static ILogger Logger => Serilog.Log.ForContext("SourceContext", nameof(AppCenterDeviceInfo));

        /// <summary>
        /// Never returns null; callers get whatever fields were set before an exception.
        /// </summary>
        public AppCenterDevice GetAppCenterDeviceInfo()
        {
            var appCenterDevice = new AppCenterDevice();
            try
            {
                ICrossPlatformService crossPlatformService = ApplicationContainer.Resolve<ICrossPlatformService>();
                // The wrapper SDK fields are fixed strings and are not read from the runtime.
                appCenterDevice.WrapperSdkVersion = "2.0.0";
                appCenterDevice.WrapperSdkName = "appcenter.xamarin";
                appCenterDevice.WrapperRuntimeVersion = "9.0.0.20";
                appCenterDevice.SdkName = "appcenter.android";
                appCenterDevice.SdkVersion = AppCenter.SdkVersion;
                // When resolving gives null, placeholder names are used, so Model and OemName are
                // still filled.
                if (crossPlatformService != null)
                {
                    appCenterDevice.Model = crossPlatformService.GetModelName();
                    appCenterDevice.OemName = crossPlatformService.GetManufacturerName();
                }
                else
                {
                    appCenterDevice.Model = "ModelUnknown";
                    appCenterDevice.OemName = "ManufacturerUnknown";
                    Logger.Debug("CrossPlatformService is null");
                }
                appCenterDevice.OsName = "Android";
                appCenterDevice.OsVersion = Build.VERSION.Release;
                appCenterDevice.OsBuild = Build.VERSION.Incremental;
                appCenterDevice.OsApiLevel = (int)Build.VERSION.SdkInt;
                appCenterDevice.Locale = Locale.Default.ToString();
                // Whole minutes from UTC, e.g. UTC+05:30 gives 330 and UTC-08:00 gives -480.
                appCenterDevice.TimeZoneOffset = (int)DateTimeOffset.Now.Offset.TotalMinutes;
                var displayMetrics = new DisplayMetrics();
                //We want these values to be SupressLayouted, but shouldn't have any effect. Original GetMetrics was Obsolete.
                if (MainActivity.Instance?.WindowManager != null)
                {
                    // From API 30 the window's current bounds give the width and height. Below
                    // that, the default display fills the metrics.
                    if ((int)Build.VERSION.SdkInt >= 30)
                    {
                        WindowMetrics size = MainActivity.Instance.WindowManager.CurrentWindowMetrics;
                        displayMetrics.WidthPixels = size.Bounds.Width();
                        displayMetrics.HeightPixels = size.Bounds.Height();
                    }
                    else
                    {
                        MainActivity.Instance.WindowManager.DefaultDisplay?.GetMetrics(displayMetrics);
                    }
                    // Formatted as width x height in pixels, e.g. 1080x2340. A null DefaultDisplay
                    // on older versions leaves both values zero, giving 0x0.
                    appCenterDevice.ScreenSize = displayMetrics.WidthPixels + "x" + displayMetrics.HeightPixels;
                }
                else
                {
                    Logger.Warning("WindowManager is null");
                }

                // API 33 and later use the PackageInfoFlags overload, and older versions use the
                // int overload. A flag value of 0 requests no extra package data.
                PackageInfo packageInfo = (int)Build.VERSION.SdkInt >= 33 ?
                    MainActivity.Instance?.PackageManager?.GetPackageInfo(MainActivity.Instance?.PackageName, PackageManager.PackageInfoFlags.Of(0)) :
                MainActivity.Instance?.PackageManager?.GetPackageInfo(MainActivity.Instance?.PackageName, 0);

                if (packageInfo != null)
                {
                    appCenterDevice.AppVersion = packageInfo.VersionName;
                    // From API 28 the long version code is used; below that, the int VersionCode.
                    appCenterDevice.AppBuild = (int)Build.VERSION.SdkInt >= 28 ? packageInfo.LongVersionCode.ToString() : packageInfo.VersionCode.ToString();
                    appCenterDevice.AppNameSpace = packageInfo.PackageName;
                }
                else
                {
                    Logger.Warning("PackageInfo is null");
                }

                // The carrier fields stay unset when the activity is null or the service is not a
                // TelephonyManager.
                if (MainActivity.Instance?.GetSystemService(global::Android.Content.Context.TelephonyService) is TelephonyManager telephonyManager)
                {
                    appCenterDevice.CarrierName = telephonyManager.NetworkOperatorName;
                    appCenterDevice.CarrierCountry = telephonyManager.NetworkCountryIso;
                }
                else
                {
                    Logger.Warning("TelephonyManager is null");
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "Exception occurred while getting device info");
            }

            return appCenterDevice;
        }

        /// <summary>
        /// Returns the Android App Center key from the current environment configuration.
        /// </summary>
        public string GetAppSecret()
        {
            return PellaRelEnvironmentConfig.Current.AndroidAppCenterKey;
        }

        /// <summary>
        /// Null when the main activity or its install id is missing.
        /// </summary>
        public string GetInstallId()
        {
            return MainActivity.Instance?.InstallID?.ToString();
        }
    }
}
