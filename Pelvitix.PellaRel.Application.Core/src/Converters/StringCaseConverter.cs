using System.Globalization;
using Pelvitix.PellaRel.Application.Core.Localization;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class StringCaseConverter : IValueConverter
    {
        /// <summary>
        /// Converts a (translated) text to upper case, with the casing rules of the translation culture
        /// </summary>
        /// <param name="value">Input text</param>
        /// <param name="targetType">Expected output type</param>
        /// <param name="parameter">optional input</param>
        /// <param name="culture">language culture</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return TranslateExtensionForViewModel.ToUpper(value as string);
        }

        /// <summary>
        /// Converting back is not supported 
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
