/*
 * Formats a bound DateTime with the ToMessagesDate extension for message display; any other value,
 * null included, becomes an empty string. Converting back is not supported.
 */
using System.Globalization;
using Pelvitix.PellaRel.Application.Core.Services.Common;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class MessagesDateTimeFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The pattern match also unboxes the value, so no cast can fail here.
            if (value is not DateTime messageDateTIme)
            {
                return string.Empty;

            }

            return messageDateTIme.ToMessagesDate();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
