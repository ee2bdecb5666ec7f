using System;
using System.Globalization;

namespace Pelvitix.PellaRel.Infrastructure.Utilities.CSharp
{
    /// <summary>
    /// Converts weights between kilograms and pounds, and writes them as the vitals screens show
    /// them: kilograms with one decimal, pounds as whole numbers.
    /// </summary>
    public static class WeightConverter
    {
        /// <summary>
        /// Pounds in one kilogram.
        /// </summary>
        public const double PoundsPerKilogram = 2.20462;

        public static double ConvertKgstoLbs(double kgs)
        {
            return kgs * PoundsPerKilogram;
        }

        public static double ConvertLbstoKgs(double lbs)
        {
            return lbs / PoundsPerKilogram;
        }

        /// <summary>
        /// The value as text in the current culture, rounded for its unit and kept between 0 and
        /// the maximum.
        /// </summary>
        public static string GetConvertedValueForKgsAndLbs(double value, bool isKgs, int maximum)
        {
            var rounded = Math.Min(Math.Max(Math.Round(value, isKgs ? 1 : 0), 0), maximum);
            return rounded.ToString(isKgs ? "0.#" : "0", CultureInfo.CurrentCulture);
        }
    }
}
