using System.Globalization;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// The style named by the parameter, in its large-font form ("Large" added to the name) when
    /// large fonts are on and the app has one; null when the app has neither.
    /// </summary>
    public class FontStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return StyleResource.Find(parameter as string, value is true ? "Large" : null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
