/*
 * Builds one day cell for the calendar grid: the day number sits centered in a round frame, and a
 * small dot is added beneath it for today. Sizes come from a font size chosen by device idiom, and
 * a top margin set from the row height lines the circle up with the middle of its row.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using static Microsoft.Maui.Controls.rzyoila2;

#nullable enable
namespace Pelvitix.PellaRel.Application.Core.Controls.CalendarControl
{
    internal class CalendarDateCell : ContentView
    {
        internal CalendarDateCell(int date, bool isHighlighted, bool isToday, double rowHeight)
        {
            int num1 = 14;
            if (num1 > 18)
            {
                num1 = 18;
            }
            // Tablets use an 18-point font; other idioms keep 14. Every size of the circle below
            // follows from this value.
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                num1 = 18;
            }
            Microsoft.Maui.Controls.Label byteName = new Microsoft.Maui.Controls.Label()
            {
                FontSize = (double)num1,
                TextColor = isHighlighted ? Colors.White : ((Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current!.Resources[vysdv5xf("⢮⢟⢂⢎⣚⢛⢔⢞⣚⢳⢙⢕⢔⣕⢸⢖⢛⢙⢑⣚⢲⢓⢝⢒⣚⢿⢗⢊⢒⢛⢉⢓⢉", 10490)]),
                AutomationId = vysdv5xf("⼙⼜⼉⼘⼢⼑⼜⼟⼘⼑", 12157),
                Margin = new Microsoft.Maui.Thickness(0.0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            // This is a square 1.5 times the font size on each side, so 21 on a phone and 27 on a
            // tablet.
            HorizontalStackLayout horizontalStackLayout = new HorizontalStackLayout()
            {
                HeightRequest = (double)num1 * 1.5,
                WidthRequest = (double)num1 * 1.5
            };

            // With a corner radius of half the side (14 × 0.75 = 10.5 on a side of 21), the frame
            // draws as a full circle. It is filled only when the cell is highlighted, and the
            // white label text is set for that case.
            Frame frame = new Frame()
            {
                HeightRequest = (double)num1 * 1.5,
                WidthRequest = (double)num1 * 1.5,
                CornerRadius = (float)((double)num1 * 0.75),
                AutomationId = vysdv5xf("", 50346),
                BackgroundColor = isHighlighted ? ((Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current!.Resources["ButtonBackgroundOnLightPrimary"]) : Colors.Transparent,
                Padding = new Microsoft.Maui.Thickness(0.0),
                Margin = new Microsoft.Maui.Thickness(0.0),
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            VerticalStackLayout verticalStackLayout = new VerticalStackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0.0
            };

            byteName.Text = date.ToString();
            frame.Content = byteName;
            horizontalStackLayout.Children.Add(frame);
            verticalStackLayout.Children.Add(horizontalStackLayout);

            if (isToday)
            {
                var solidColorBrush = new SolidColorBrush((Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current!.Resources[vysdv5xf("", 35280)]);

                // The same variable now holds the dot diameter: 6 on phones and 10 on tablets. The
                // circle sizes were already computed, so they are not affected.
                num1 = 6;
                if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                {
                    num1 = 10;
                }

                Microsoft.Maui.Controls.Shapes.Ellipse todayIndicator = new Microsoft.Maui.Controls.Shapes.Ellipse()
                {
                    Fill = solidColorBrush,
                    Stroke = solidColorBrush,
                    WidthRequest = (double)num1,
                    HeightRequest = (double)num1,
                    AutomationId = vysdv5xf("ȭȶȽȸȠȆȰȷȽȰȺȸȭȶȫ", 601),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.End,
                    IsVisible = isToday,
                    Margin = new Microsoft.Maui.Thickness(0.0, 4.0, 0.0, 0.0)
                };
                // The dot is added after the circle in the vertical stack, so it sits below the
                // number, 4 units down.
                verticalStackLayout.Children.Add(todayIndicator);

            }
            // This sets the top gap to half the row height minus half the circle. For a 50-unit
            // row on a phone, 25 − 10.5 = 14.5 puts the circle's center at the middle of the row.
            // Any today dot then extends below the middle. A row shorter than the circle gives a
            // negative margin.
            verticalStackLayout.Margin = new Microsoft.Maui.Thickness(0.0, rowHeight / 2.0 - frame.HeightRequest / 2.0, 0.0, 0.0);
            base.Content = verticalStackLayout;
        }
    }
}
