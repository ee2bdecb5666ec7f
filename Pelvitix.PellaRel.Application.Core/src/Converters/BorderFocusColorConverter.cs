using System.Globalization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// The colour of the outer ring of a BorderControl for its focus state: a focus ring when
    /// focused, an error ring on error, none when unfocused.
    /// </summary>
    public class BorderFocusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as BorderFocusColor?)
            {
                case BorderFocusColor.Focused:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorFocused"];
                case BorderFocusColor.Error:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["FocusColorError"];
                default:
                    return Colors.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
