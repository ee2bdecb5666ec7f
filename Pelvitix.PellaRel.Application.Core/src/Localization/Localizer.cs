using System.Globalization;

namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// Holds the culture the app runs in.
/// </summary>
public static class Localizer
{
    private static CultureInfo currentCultureInfo;

    /// <summary>
    /// The app's culture; the current UI culture until one is set.
    /// </summary>
    public static CultureInfo CurrentCultureInfo
    {
        get => currentCultureInfo ?? CultureInfo.CurrentUICulture;
        set => currentCultureInfo = value;
    }
}
