using System.Globalization;
using System.Reflection;
using System.Resources;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// Translates keys from code (view models, services, controls) through the same AppResources
/// resource that <see cref="TranslateExtension"/> reads in XAML. A key that is not found gives
/// the key back.
/// </summary>
public static class TranslateExtensionForViewModel
{
    private const string ResourceId = "Pelvitix.PellaRel.Application.Core.Localization.AppResources";
    private static readonly Lazy<ResourceManager> ResMgr = new(() => new ResourceManager(ResourceId,
                                typeof(TranslateExtensionForViewModel).GetTypeInfo().Assembly));

    /// <summary>
    /// The platform's localization service; its culture is used for translation when it is set.
    /// </summary>
    public static ILocalize TranslateLocalize { get; set; }

    /// <summary>
    /// The culture texts are translated into: the one of <see cref="TranslateLocalize"/> when set,
    /// else the current UI culture.
    /// </summary>
    internal static CultureInfo TranslationCulture => TranslateLocalize?.GetCurrentCultureInfo() ?? CultureInfo.CurrentUICulture;

    /// <summary>
    /// Gets the translation of <paramref name="key"/>; the key itself when there is none.
    /// </summary>
    public static string Localize(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return key ?? string.Empty;
        }

        CultureInfo culture = TranslationCulture;
        string translation = null;
        try
        {
            translation = ResMgr.Value.GetString(key, culture);
        }
        catch (MissingManifestResourceException ex)
        {
            Log.Warning(ex, "{Warning}", string.Format(CultureInfo.InvariantCulture, "Resources '{0}' are missing.", ResourceId));
        }

        if (translation == null)
        {
            Log.Warning("{Warning}", string.Format(CultureInfo.InvariantCulture, "Key '{0}' was not found in resources '{1}' for culture '{2}'.", key, ResourceId, culture.Name));
            return key;
        }

        return translation;
    }

    /// <summary>
    /// Gets the text of the plural key <paramref name="key"/> for <paramref name="count"/>. The
    /// resource holds one entry under the key itself; a "{0}" in it is filled with the count.
    /// </summary>
    public static string GetPluralStringForKey(string key, int count)
    {
        string text = Localize(key);
        if (text.Contains("{0", StringComparison.Ordinal))
        {
            try
            {
                return string.Format(TranslationCulture, text, count);
            }
            catch (FormatException)
            {
                return text;
            }
        }

        return text;
    }

    /// <summary>
    /// Upper-cases an already translated text with the casing rules of the translation culture.
    /// </summary>
    public static string ToUpper(string text) => text?.ToUpper(TranslationCulture);
}
