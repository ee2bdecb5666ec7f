using System.Globalization;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class GradientDirectionConverter: IValueConverter
    {
        /// <summary>
        /// Converts the boolean input value to the gradient start or end point named by the parameter
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((string)parameter == "Start")
            {
                return ((bool)value) ? new Point(1, 0) : new Point(0, 0);
            }
            else if ((string)parameter == "End")
            {
                return ((bool)value) ? new Point(0, 0) : new Point(1, 0);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Converting back is not supported 
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
