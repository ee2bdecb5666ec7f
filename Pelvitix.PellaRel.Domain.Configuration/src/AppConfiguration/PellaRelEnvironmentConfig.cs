using System;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.Configuration.AppConfiguration
{
    /// <summary>
    /// Where the app's cloud services are. Every base URL comes from one setting, the server URL:
    /// the environment variable PELLAREL_SERVER_URL, else http://localhost:5080/.
    /// </summary>
    public class PellaRelEnvironmentConfig
    {
        public const string ServerUrlSetting = "PELLAREL_SERVER_URL";

        public static PellaRelEnvironmentConfig Current { get; set; } = ForServer(Environment.GetEnvironmentVariable(ServerUrlSetting) ?? "http://localhost:5080/");

        public static PellaRelEnvironmentConfig ForServer(string serverUrl)
        {
            return new PellaRelEnvironmentConfig
            {
                EducationBaseUrl = serverUrl,
                EducationBlobStorageUrl = "education/{0}",
                AppNotificationBaseUrl = serverUrl,
                AppNotificationBlobStorageUrl = "notifications",
                AllowedListBaseUrl = serverUrl,
                AllowedListStorageUrl = "allowedlist",
                PatientGatewayBaseUrl = serverUrl,
                ConfigurationBaseUrl = serverUrl,
                AppCenterBaseUrl = serverUrl,
                MLifeBaseUrl = serverUrl,
                DeviceGatewayBaseUrl = serverUrl,
                ContactUsUrl = serverUrl + "contactus",
                LegalInformationUrl = serverUrl + "legal",
            };
        }

        public string EducationBaseUrl { get; private set; }

        /// <summary>
        /// Path of the education content; {0} takes the language.
        /// </summary>
        public string EducationBlobStorageUrl { get; private set; }

        public string AppNotificationBaseUrl { get; private set; }

        public string AppNotificationBlobStorageUrl { get; private set; }

        public string AllowedListBaseUrl { get; private set; }

        public string AllowedListStorageUrl { get; private set; }

        public string PatientGatewayBaseUrl { get; private set; }

        public string ConfigurationBaseUrl { get; private set; }

        public string AppCenterBaseUrl { get; private set; }

        /// <summary>
        /// The mLife inbox of the patients of every clinic region.
        /// </summary>
        public string MLifeBaseUrl { get; private set; }

        /// <summary>
        /// The device gateway of every clinic region.
        /// </summary>
        public string DeviceGatewayBaseUrl { get; private set; }

        /// <summary>
        /// The pages that About opens in the browser.
        /// </summary>
        public string ContactUsUrl { get; private set; }

        public string LegalInformationUrl { get; private set; }
    }

    /// <summary>
    /// The languages the app is translated into.
    /// </summary>
    public class PellaRelLocalizationSupport
    {
        public static PellaRelLocalizationSupport Instance { get; } = new PellaRelLocalizationSupport();

        public List<string> SupportedLanguages { get; } = new List<string> { "en", "fr", "ar", "th", "ja", "ko", "zh-CN", "zh-TW" };
    }
}
