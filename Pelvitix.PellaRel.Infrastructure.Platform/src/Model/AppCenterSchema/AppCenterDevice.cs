/*
 * Describes the device that an App Center log entry reports, as a plain object that
 * Newtonsoft.Json writes under the lower camel case keys given in each JsonProperty attribute.
 * Every string property starts as an empty string, so a partly filled device still serializes
 * those fields as empty strings rather than nulls. The two integer fields start at zero and are
 * sent as zero if never set. Only the attribute keys shape the JSON, so properties can be renamed
 * without changing the payload.
 */
using Newtonsoft.Json;
namespace Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Model.AppCenterSchema
{
    public class AppCenterDevice
    {
        [JsonProperty("osApiLevel")]
        public int OsApiLevel { get; set; }

        [JsonProperty("timeZoneOffset")]
        public int TimeZoneOffset { get; set; }

        [JsonProperty("wrapperSdkVersion")]
        public string WrapperSdkVersion { get; set; } = string.Empty;

        [JsonProperty("wrapperSdkName")]
        public string WrapperSdkName { get; set; } = string.Empty;

        [JsonProperty("wrapperRuntimeVersion")]
        public string WrapperRuntimeVersion { get; set; } = string.Empty;

        [JsonProperty("sdkName")]
        public string SdkName { get; set; } = string.Empty;

        [JsonProperty("sdkVersion")]
        public string SdkVersion { get; set; } = string.Empty;

        [JsonProperty("model")]
        public string Model { get; set; } = string.Empty;

        [JsonProperty("oemName")]
        public string OemName { get; set; } = string.Empty;

        [JsonProperty("osName")]
        public string OsName { get; set; } = string.Empty;

        [JsonProperty("osVersion")]
        public string OsVersion { get; set; } = string.Empty;

        [JsonProperty("osBuild")]
        public string OsBuild { get; set; } = string.Empty;

        [JsonProperty("locale")]
        public string Locale { get; set; } = string.Empty;

        [JsonProperty("screenSize")]
        public string ScreenSize { get; set; } = string.Empty;

        [JsonProperty("appVersion")]
        public string AppVersion { get; set; } = string.Empty;

        [JsonProperty("carrierName")]
        public string CarrierName { get; set; } = string.Empty;

        [JsonProperty("carrierCountry")]
        public string CarrierCountry { get; set; } = string.Empty;

        [JsonProperty("appBuild")]
        public string AppBuild { get; set; } = string.Empty;
        /// <summary>
        /// The C# name capitalizes Space, but the JSON key stays appNamespace.
        /// </summary>
        [JsonProperty("appNamespace")]
        public string AppNameSpace { get; set; } = string.Empty;
    }
}
