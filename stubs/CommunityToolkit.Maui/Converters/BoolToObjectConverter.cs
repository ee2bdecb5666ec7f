// Stand-in for CommunityToolkit.Maui: turns a bool into one of two objects.
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Converters
{
    public class BoolToObjectConverter : IValueConverter
    {
        /// <summary>What true becomes.</summary>
        public object TrueObject { get; set; }

        /// <summary>What false becomes.</summary>
        public object FalseObject { get; set; }

        /// <summary>TrueObject for true, FalseObject for false; a value that is not a bool gives no value (BindableProperty.UnsetValue).</summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is bool b ? (b ? TrueObject : FalseObject) : BindableProperty.UnsetValue;

        /// <summary>true for TrueObject, false for FalseObject, no value for anything else.</summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Equals(value, TrueObject))
            {
                return true;
            }

            return Equals(value, FalseObject) ? false : BindableProperty.UnsetValue;
        }
    }
}
