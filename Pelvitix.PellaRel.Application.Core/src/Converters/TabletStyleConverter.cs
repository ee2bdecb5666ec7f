using System.Globalization;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// The style named by the parameter, in its tablet form ("Tablet" added to the name) on a
    /// tablet when the app has one; null when the app has neither.
    /// </summary>
    public class TabletStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return StyleResource.Find(parameter as string, value is true ? "Tablet" : null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    internal static class StyleResource
    {
        public static Style Find(string name, string variant)
        {
            var resources = Microsoft.Maui.Controls.Application.Current?.Resources;
            if (name == null || resources == null)
            {
                return null;
            }

            return (variant != null && resources.TryGetValue(name + variant, out var special) ? special : resources.TryGetValue(name, out var style) ? style : null) as Style;
        }
    }
}
