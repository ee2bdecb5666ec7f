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
    /// Where the app finds its local documents: each in a folder per language, inside the app's assets.
    /// </summary>
    public static class AppConfiguration
    {
        public static string GetFilePathFromAppCOnfiguration(PellaRelPathType pathType, bool isLocalized)
        {
            return isLocalized ? GetFilePathFromAppCOnfiguration(pathType, GetLanguageCode()) : pathType + ".html";
        }

        public static string GetFilePathFromAppCOnfiguration(PellaRelPathType pathType, string languageCode)
        {
            return Path.Combine(languageCode, pathType + ".html");
        }

        public static string GetLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
