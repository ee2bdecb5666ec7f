using System.Globalization;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// <see cref="ILocalize"/> over .NET's <see cref="CultureInfo"/>: the current culture is the
/// current UI culture, and setting a locale sets the default and current threads' cultures.
/// </summary>
public class CultureLocalize : ILocalize
{
    public CultureInfo GetCurrentCultureInfo() => CultureInfo.CurrentUICulture;

    public void SetLocale(CultureInfo ci)
    {
        if (ci == null)
        {
            return;
        }

        CultureInfo.DefaultThreadCurrentCulture = ci;
        CultureInfo.DefaultThreadCurrentUICulture = ci;
        CultureInfo.CurrentCulture = ci;
        CultureInfo.CurrentUICulture = ci;
    }

    /// <summary>
    /// The two-letter language with the region when the culture has one, e.g. "en-GB"; "en" for a
    /// neutral culture.
    /// </summary>
    public string TwoLetterISOLanguageNameAlongWithRegion()
    {
        var culture = GetCurrentCultureInfo();
        if (culture.IsNeutralCulture || string.IsNullOrEmpty(culture.Name))
        {
            return culture.TwoLetterISOLanguageName;
        }

        return culture.TwoLetterISOLanguageName + "-" + new RegionInfo(culture.Name).TwoLetterISORegionName;
    }
}
