using Pelvitix.PellaRel.Application.Core.Localization;

namespace Pelvitix.PellaRel.Application.Core.Services.Common
{
    /// <summary>
    /// Texts of the sharing screens' figures.
    /// </summary>
    public static class UIUtility
    {
        /// <summary>
        /// The unit of a number of hours: one hour or several.
        /// </summary>
        public static string GetHourUnitStringFromResx(this int hours)
        {
            return TranslateExtensionForViewModel.Localize(hours == 1 ? "HourUnitText" : "HoursUnitText");
        }
    }
}
