/*
 * Maps a vital's StatisticalFlag to a text color: OutsideTargetAlert and OutOfRangeAlert share
 * "BrandColor50", while None, IdealOrNormal and any other flag use "Neutral30". Converting back is
 * not supported.
 */
using System.Globalization;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class MyVitalWeightColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This unboxing cast has no guard, so a null value throws NullReferenceException and a
            // boxed value of an unrelated type throws InvalidCastException instead of reaching the
            // default color.
            var statisticFlag = (StatisticalFlag)value;
            switch (statisticFlag)
            {
                case StatisticalFlag.None:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["Neutral30"];
                case StatisticalFlag.IdealOrNormal:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["Neutral30"];
                case StatisticalFlag.OutsideTargetAlert:
                case StatisticalFlag.OutOfRangeAlert:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["BrandColor50"];
                default:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["Neutral30"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
