using System.Globalization;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class ImageRotationConverter : IValueConverter
    {
        /// <summary>
        /// Converts the input value to a Int based on the Input value for rotation
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="targetType">Expected output type</param>
        /// <param name="parameter">optional input</param>
        /// <param name="culture">language culture</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((bool)value) ? 180 : 0;
        }

        /// <summary>
        /// Converting back is not supported 
        /// </summary>
        /// <param name="value">Input value</param>
        /// <param name="targetType">expected output type</param>
        /// <param name="parameter">optional input</param>
        /// <param name="culture">language culture</param>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
