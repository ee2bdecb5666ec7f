using System.Globalization;
namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class LoadMoreVisibilityConverter : IMultiValueConverter
    {
        public enum Parameters
        {
            Normal,
            Inverted,
        }

        /// <summary>
        /// Reads values[0], values[1] and values[2] as booleans and values[3] as the Parameters
        /// mode; a null array or a null first or second value gives false.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values[0] == null || values[1] == null)
            {
                return false;
            }

            // Inverted mode is true only when all three flags are false; a null values[2] drops it
            // from the rule.
            if ((Parameters)values[3] == Parameters.Inverted)
            {
                if (values[2] == null)
                {
                    return (bool)values[0] ? false : !(bool)values[1];
                }

                return (bool)values[0] || (bool)values[1] ? false : (!(bool)values[2]);
            }

            // Normal mode: values[0] true gives false, otherwise values[1] decides, so (false,
            // true) gives true.
            if ((bool)values[0])
            {
                return false;
            }

            return (bool)values[1];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
