/*
 * Platform contract to read and set the current CultureInfo and to return the language name
 * together with its region.
 */
using System.Globalization;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo ci);

        string TwoLetterISOLanguageNameAlongWithRegion();
    }
}
