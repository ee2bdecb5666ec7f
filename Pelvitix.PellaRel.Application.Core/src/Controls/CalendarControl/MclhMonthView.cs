/*
 * Builds a month calendar view: a vertical stack holding a seven-column grid and, beneath it, a
 * legend of two colored dots with translated labels. The constructor creates the stack, the grid
 * and the legend once. RenderMonthView then rebuilds the grid for a given month: it clears the
 * grid, sizes its rows from GetWeekOfMonth, adds weekday headers through RenderHeader, and places
 * one CalendarDateCell per day with thin separators between weeks. Cells are flagged for dates
 * found in the highlight collection and for today's date. Nothing is shown until RenderMonthView
 * runs, because that is where Content is set.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using NamedSize = Pelvitix.PellaRel.Infrastructure.Common.Enums.NamedSize;

namespace Pelvitix.PellaRel.Application.Core.Controls.CalendarControl
{
    public class MclhMonthView : ContentView
    {
        /// <summary>
        /// Root stack owned by the control; it holds the grid first and the legend second, and is
        /// assigned to Content on each render.
        /// </summary>
        private readonly VerticalStackLayout _mainLayout;
        /// <summary>
        /// Height of each week row, also passed to every date cell so cells and rows match.
        /// </summary>
        private readonly double _rowHeight = 68;

        private readonly Grid _calendarGrid;

        /// <summary>
        /// Initializes a new instance of the <see cref="MclhMonthView" /> class.
        /// </summary>
        public MclhMonthView()
        {
           
            _mainLayout = new VerticalStackLayout();
            // Android gets 2 units of row spacing and other platforms none; the 32-unit top margin
            // leaves room above the weekday header.
            _calendarGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = DeviceInfo.Current.Platform == DevicePlatform.Android ? 2 : 0,
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(0, 32, 0, 0),
            };
            // The grid is added before RenderFooterIndicators runs, which keeps the legend below
            // the calendar.
            _mainLayout.Children.Add(_calendarGrid);
           
            RenderFooterIndicators();
        }

        /// <summary>
        /// Renders the footer indicators.
        /// </summary>
        private void RenderFooterIndicators()
        {
            SolidColorBrush GrayColor = new SolidColorBrush((Color)Microsoft.Maui.Controls.Application.Current.Resources["CE-Gray-400"]);
            SolidColorBrush BlueColor = new SolidColorBrush((Color)Microsoft.Maui.Controls.Application.Current.Resources["Primary-07-Default"]);

            // Both legend label sizes derive from this, as the enum's integer value minus 2.
            NamedSize headerFontSize = DeviceInfo.Current.Platform == DevicePlatform.Android ? NamedSize.Large : NamedSize.Medium;

            FlexLayout footerIndicatorLayout = new()
            {
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(10, 0),
                AlignItems = FlexAlignItems.Center,
                JustifyContent = FlexJustify.End,
                Direction = FlexDirection.Row
            };


            // Although named green, this dot uses the primary blue brush and sits beside the
            // uploaded-data label.
            Ellipse greenIndicator = new Ellipse()
            {
                Fill = BlueColor,
                Stroke = BlueColor,
                WidthRequest = 10,
                HeightRequest = 10,
                AutomationId = AccessibilityIdConstants.FooterIndicatorGreenEllipse,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };

            Label greenIndicatorLabel = new Label
            {
                Text = TranslateExtensionForViewModel.Localize(TransmissionHistoryConstants.TranslatedUploadedData),
                TextColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Gray-900"],
                AutomationId = TransmissionHistoryConstants.TranslatedUploadedData,
                FontSize = (int)headerFontSize - 2,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(4, 0, 0, 0)
            };

            Ellipse grayIndicator = new Ellipse()
            {
                Fill = GrayColor,
                Stroke = GrayColor,
                WidthRequest = 10,
                HeightRequest = 10,
                AutomationId = AccessibilityIdConstants.FooterIndicatorGrayEllipse,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(3, 0, 0, 0)
            };

            Label grayIndicatorLabel = new Label
            {
                Text = TranslateExtensionForViewModel.Localize(TransmissionHistoryConstants.TranslatedNoData),
                AutomationId = TransmissionHistoryConstants.TranslatedNoData,
                FontSize = (int)headerFontSize - 2,
                TextColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Gray-900"],
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(3, 0, 0, 0)
            };

            // Replaces the 3-unit left margin set in the initializer, so the effective gap before
            // the gray dot is 14, which separates the two legend pairs.
            grayIndicator.Margin = new Thickness(14, 0, 0, 0);

            // Centers both dots on the cross axis so they line up with their label text.
            footerIndicatorLayout.SetAlignSelf(greenIndicator, FlexAlignSelf.Center);
            footerIndicatorLayout.SetAlignSelf(grayIndicator, FlexAlignSelf.Center);

            footerIndicatorLayout.Add(greenIndicator);
            footerIndicatorLayout.Add(greenIndicatorLabel);
            footerIndicatorLayout.Add(grayIndicator);
            footerIndicatorLayout.Add(grayIndicatorLabel);

            _mainLayout.Add(footerIndicatorLayout);
        }

        /// <summary>
        /// Renders the header.
        /// </summary>
        private void RenderHeader()
        {
            int column = 0;
            var row = 0;
            // DayOfWeek enumerates Sunday through Saturday, so columns 0 to 6 match the
            // (int)DayOfWeek column used later for date cells.
            foreach (var day in Enum.GetValues(typeof(DayOfWeek)))
            {
                Label weekDayLabel = new Label
                {
                    FontSize = 17,
                    AutomationId = day.ToString(),
                    TextColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Gray-900"],
                    FontAttributes = FontAttributes.None,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    Text = TranslateExtensionForViewModel.Localize(day.ToString().ToLower()),
                };
                // All header labels go in row 0, the Auto-height row.
                _calendarGrid.Add(weekDayLabel, column, row);
                column++;
            }
        }

        /// <summary>
        /// Gets the number of weeks spanned by the month.
        /// </summary>
        /// <param name="currentDate">The current date.</param>
        /// <param name="lastDayOfMonth">The last day of month.</param>
        /// <returns>Returns the number of weeks in a month.</returns>
        private int GetWeekOfMonth(DateTime currentDate, DateTime lastDayOfMonth)
        {
            // Week numbers come from the calendar of the culture returned here, with weeks
            // starting on Sunday and the year's first full week counted as week 1.
            var cultureInfo = DateTimeExtension.ApplyCultureInfo();
            var firstDayWeek = cultureInfo.Calendar.GetWeekOfYear(
                currentDate,
                CalendarWeekRule.FirstFullWeek,
                DayOfWeek.Sunday);

            var endWeek = cultureInfo.Calendar.GetWeekOfYear(
                lastDayOfMonth,
                CalendarWeekRule.FirstFullWeek,
                DayOfWeek.Sunday);

            var weekCount = endWeek;
            // Handles a month whose 1st still counts in the previous year's last week: with the
            // 1st in week 52 and the last day in week 5, the result is (5 + 1) - 1 + 1 = 6 rows,
            // one partial leading week plus five.
            if (firstDayWeek > endWeek)
            {
                weekCount++;
                firstDayWeek = 1;
            }

            // Otherwise the span is inclusive: a first day in week 10 and a last day in week 14
            // give 14 - 10 + 1 = 5 rows.
            return weekCount - firstDayWeek + 1;
        }

        /// <summary>
        /// Renders the month view of the provided month and year.
        /// </summary>
        /// <param name="month">The current month.</param>
        /// <param name="year">The current year</param>
        /// <param name="HighLightedDates">The highlited dates.</param>
        /// <param name="todayDate">The current date of the device.</param>
        /// <returns>Returns calendar view.</returns>
        public View RenderMonthView(int month, int year, ObservableCollection<DateTime> HighLightedDates, DateTime todayDate)
        {
            // Clearing children and row definitions lets this be called repeatedly for different
            // months; the legend lives outside the grid and is untouched.
            _calendarGrid.Children.Clear();
            // isToday compares only years and isThisMonth only months; a cell is flagged as today
            // only when both hold and the day also matches.
            var isToday = todayDate.Year == year;
            var isThisMonth = todayDate.Month == month;
            var totalDays = DateTime.DaysInMonth(year, month);
            var currentDay = 1;
            int week, i;

            var firstDay = new DateTime(year, month, 1);
            // Column of the 1st, with Sunday as 0: a month starting on Wednesday puts days 1 to 4
            // in columns 3 to 6 of the first date row.
            int startWeekDay = (int)firstDay.DayOfWeek;
            var weekCount = GetWeekOfMonth(new DateTime(year, month, 1), new DateTime(year, month, totalDays));
            int rows = weekCount;

            _calendarGrid.RowDefinitions.Clear();
            // Rows are one Auto header row, then, for each week, a 68-unit date row followed by a
            // 1-unit separator row, so date rows fall at odd indices 1, 3, 5 and separators at
            // even ones.
            _calendarGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (i = 0; i < rows; i++)
            {
                _calendarGrid.RowDefinitions.Add(new RowDefinition { Height = _rowHeight });
                _calendarGrid.RowDefinitions.Add(new RowDefinition { Height = 1 });
            }
            RenderHeader();
            bool completeRound = false;
            // week is a grid row index, not a week number: it advances twice per week, here and at
            // the separator, so the bound of 12 allows date rows 1 through 11, at most six weeks.
            for (week = 1; week < 12; week++)
            {
                for (int j = startWeekDay; j < 7; j++)
                {
                    bool happenedOn = false;
                    // Contains relies on DateTime equality, so only entries at midnight of that
                    // day match; a null collection highlights nothing.
                    if (HighLightedDates != null && HighLightedDates.Contains(new DateTime(year, month, currentDay)))
                    {
                        happenedOn = true;
                    }

                    bool dateIsToday = currentDay == todayDate.Day;

                    _calendarGrid.Add(new CalendarDateCell(currentDay, happenedOn, isToday && isThisMonth && dateIsToday, _rowHeight), j, week);

                    // Stopping at the last day sets completeRound, so the outer loop ends without
                    // adding a trailing separator.
                    if (currentDay == totalDays)
                    {
                        completeRound = true;
                        break;
                    }

                    currentDay++;
                }

                // Only the first week starts mid-row; every later week starts at column 0.
                startWeekDay = 0;
                if (completeRound)
                {
                    break;
                }

                BoxView seperatorLine = new BoxView
                {
                    HeightRequest = 1,
                    Color = Colors.LightGray,
                    Margin = new Thickness(10, 0, 10, 0)
                };
                // Moves to the separator row below the week just filled; the loop's own increment
                // then reaches the next date row.
                week++;
                _calendarGrid.Add(seperatorLine, 0, week);
                // The separator spans all seven day columns.
                Grid.SetColumnSpan(seperatorLine, 7);
            }
            this._mainLayout.BackgroundColor = Colors.White;
            // The returned view is the root stack, so it includes the legend as well as the grid.
            Content = _mainLayout;
            return Content;
        }
    }
}
