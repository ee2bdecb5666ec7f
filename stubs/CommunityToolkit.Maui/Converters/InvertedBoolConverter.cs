// Stand-in for CommunityToolkit.Maui: turns true into false and false into true.
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters
{
    public class InvertedBoolConverter : IValueConverter
    {
        /// <summary>The opposite of a bool; a value that is not a bool gives no value (BindableProperty.UnsetValue).</summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b ? !b : BindableProperty.UnsetValue;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b ? !b : BindableProperty.UnsetValue;
    }
}
