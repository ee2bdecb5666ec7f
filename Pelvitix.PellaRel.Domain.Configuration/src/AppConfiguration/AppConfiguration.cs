using System.Globalization;

namespace Pelvitix.PellaRel.Domain.Configuration.AppConfiguration
{
    /// <summary>
    /// The local documents the app ships (terms of use, privacy statement, help).
    /// </summary>
    public enum PellaRelPathType
    {
        TermsAndCondition,
        INDIA_PRIVACY_POLICY,
        Help,
        AppleAppStore,
        GoogleAppStore,
    }

    /// <summary>
    /// The addresses of the app stores; the Google Play address takes the app's package name.
    /// </summary>
    public class PellaRelPathConfig
    {
        public static PellaRelPathConfig Instance { get; } = new PellaRelPathConfig();

        public string GetStoreURL(PellaRelPathType pathType)
        {
            return pathType == PellaRelPathType.AppleAppStore ? "https://apps.apple.com/" : "https://play.google.com/store/apps/details?id={0}";
        }
    }

    /// <summary>
    /// Where the app finds its local documents: each in a folder per language, inside the app's assets;
    /// the help is a folder of pages.
    /// </summary>
    public static class AppConfiguration
    {
        /// <summary>
        /// The help of the menu: the help pages of the United States.
        /// </summary>
        public const string AccessClaimHelpLocation = "US";

        public const string UnitedStatesHtmlName = "UnitedStates.html";

        public static string GetFilePathFromAppCOnfiguration(PellaRelPathType pathType, bool isLocalized)
        {
            return isLocalized ? GetFilePathFromAppCOnfiguration(pathType, GetLanguageCode()) : pathType + ".html";
        }

        public static string GetFilePathFromAppCOnfiguration(PellaRelPathType pathType, string languageCode)
        {
            return Path.Combine(languageCode, pathType == PellaRelPathType.Help ? pathType.ToString() : pathType + ".html");
        }

        public static string GetLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
