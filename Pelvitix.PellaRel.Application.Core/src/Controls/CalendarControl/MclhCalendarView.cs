/*
 * A ContentView with three bindable properties: the dates to highlight, the current date and a
 * flag that keeps the month fixed. Each CLR property wraps GetValue and SetValue, so bindings and
 * code read and write the same stored value.
 */
using System.Collections.ObjectModel;

namespace Pelvitix.PellaRel.Application.Core.Controls.CalendarControl
{
    /// <summary>
    /// The month calendar of the health-data information sheet: the month of CurrentDate with its
    /// highlighted dates; DisableMonthChange keeps it on that month.
    /// </summary>
    public class MclhCalendarView : ContentView
    {
        /// <summary>
        /// There is no default value, so HighlightedDates is null until something binds or sets it.
        /// </summary>
        public static readonly BindableProperty HighlightedDatesProperty = BindableProperty.Create(nameof(HighlightedDates), typeof(ObservableCollection<DateTime>), typeof(MclhCalendarView));

        /// <summary>
        /// DateTime.Today is read once, when the static field is initialized, so the default is the
        /// day the type was first used, not the day on which a control is created.
        /// </summary>
        public static readonly BindableProperty CurrentDateProperty = BindableProperty.Create(nameof(CurrentDate), typeof(DateTime), typeof(MclhCalendarView), DateTime.Today);

        /// <summary>
        /// Defaults to false, so the month can be changed unless the flag is set.
        /// </summary>
        public static readonly BindableProperty DisableMonthChangeProperty = BindableProperty.Create(nameof(DisableMonthChange), typeof(bool), typeof(MclhCalendarView), false);

        public ObservableCollection<DateTime> HighlightedDates
        {
            get => (ObservableCollection<DateTime>)GetValue(HighlightedDatesProperty);
            set => SetValue(HighlightedDatesProperty, value);
        }

        public DateTime CurrentDate
        {
            get => (DateTime)GetValue(CurrentDateProperty);
            set => SetValue(CurrentDateProperty, value);
        }

        public bool DisableMonthChange
        {
            get => (bool)GetValue(DisableMonthChangeProperty);
            set => SetValue(DisableMonthChangeProperty, value);
        }
    }
}
