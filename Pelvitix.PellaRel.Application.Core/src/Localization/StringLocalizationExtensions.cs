namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// The string extension <c>"key".Localize()</c>.
/// </summary>
public static class StringLocalizationExtensions
{
    /// <summary>
    /// Gets the translation of this key; the key itself when there is none.
    /// </summary>
    public static string Localize(this string key) => TranslateExtensionForViewModel.Localize(key);
}
