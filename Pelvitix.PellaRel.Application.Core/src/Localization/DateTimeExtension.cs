using System.Globalization;

namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// Culture and direction helpers for the dates the app shows.
/// </summary>
public static class DateTimeExtension
{
    /// <summary>
    /// The Unicode LEFT-TO-RIGHT MARK.
    /// </summary>
    private const char LeftToRightMark = '\u200E';

    /// <summary>
    /// Gets the culture dates are formatted with: the app's culture (<see cref="Localizer.CurrentCultureInfo"/>).
    /// </summary>
    public static CultureInfo ApplyCultureInfo() => Localizer.CurrentCultureInfo;

    /// <summary>
    /// Prefixes a formatted date (or date range) with a left-to-right mark, so that it keeps its
    /// order inside right-to-left text.
    /// </summary>
    public static string GetDateWithLTRMarker(string date) => LeftToRightMark + (date ?? string.Empty);
}
