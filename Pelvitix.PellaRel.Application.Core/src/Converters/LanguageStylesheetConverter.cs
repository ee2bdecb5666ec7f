/*
 * Looks up the application resource named by the converter parameter, and prefers a
 * language-prefixed variant of that key when the bound language code is "zh-CN" or "zh-TW".
 */
using System.Globalization;
namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class LanguageStylesheetConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var app = Microsoft.Maui.Controls.Application.Current;
            var lang = value as string;

            if (lang != null &&
              (lang == "zh-CN" || lang == "zh-TW"))
            {
                object resource;
                // For "zh-TW" with parameter "Title", the key "zh-TW_Title" is tried first; if
                // that key is absent, the plain "Title" resource is returned instead.
                return app.Resources.TryGetValue(CurrentResourcesName(lang, parameter), out resource) ? resource : app.Resources[(string)parameter];
            }
            return app.Resources[(string)parameter];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Builds the prefixed key as the language code, an underscore, then the parameter text.
        /// </summary>
        private string CurrentResourcesName(string languageCode, object parameter)
        {
            return parameter is null
                ? (string)parameter
                : $"{languageCode}_{parameter?.ToString()}";
        }
    }
}
