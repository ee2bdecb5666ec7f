using System.Globalization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class FocusColorConverterForDsnEntry : IValueConverter
    {
        /// <summary>
        /// Converts the input value to a Color based on the focus color value 
        /// </summary>
        /// <param name="value">Focus input value</param>
        /// <param name="targetType">Expected output type</param>
        /// <param name="parameter">optional input</param>
        /// <param name="culture">language culture</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorUnFocusedDSNEntry"];
            if (value is not BorderFocusColor focused)
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorUnFocusedDSNEntry"];
            switch (focused)
            {
                case BorderFocusColor.Focused:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorFocusedDSNEntry"];
                case BorderFocusColor.Error:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorForDSNEntryError"];
                default:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorUnFocusedDSNEntry"];
            }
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
