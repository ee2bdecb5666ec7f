/*
 * Picks a message text color from application resources by urgency: Urgent maps to
 * "MessagesUrgentTextColor" and Informational to "BrandColor80". Every other urgency value, and
 * any input that is not a MessageUrgency, null included, falls back to "MessageTitleTextColor".
 */
using System.Globalization;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    public class MessagesUrgencyTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is not MessageUrgency messageUrgency)
            {
                // The cast to Color expects each looked-up resource to hold a Color; a resource of
                // another type makes the conversion throw.
                return (Color)Microsoft.Maui.Controls.Application.Current.Resources["MessageTitleTextColor"];

            }

            switch (messageUrgency)
            {
                case MessageUrgency.Urgent:

                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["MessagesUrgentTextColor"];

                case MessageUrgency.Informational:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["BrandColor80"];

                default:
                    return (Color)Microsoft.Maui.Controls.Application.Current.Resources["MessageTitleTextColor"];
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
