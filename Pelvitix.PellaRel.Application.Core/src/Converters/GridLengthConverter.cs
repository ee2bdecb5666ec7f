/*
 * Turns a bound value into a grid row or column size: a true value gives Auto, which sizes to
 * content, and anything else gives Star, which takes the remaining space. Converting back is not
 * supported.
 */
using System.Globalization;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class GridLengthConverter : IValueConverter
    {
        /// <summary>
        /// Converts If True to an auto grid length else star.
        /// </summary>

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value goes straight to Star before System.Convert.ToBoolean runs; a string
            // such as "True" or a nonzero number also counts as true.
            if (value != null && System.Convert.ToBoolean(value))
            {
                return GridLength.Auto;
            }
            else
            {
                return GridLength.Star;
            }
        }

        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
