using System.Globalization;
using Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl;
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;

namespace Pelvitix.PellaRel.Application.Core.Converters
{
    /// <summary>
    /// Turns what the vitals and activity view models compute for a chart into the data of the graph
    /// that draws it: bound, in any order, to the chart's bounds (ChartBounds), its one or two plots
    /// (List of GraphPointData), its X-axis and then Y-axis texts (List of string), or its days with
    /// or without data (List of bool). A LinearGraph gets LinearGraphData, a BarGraph BarGraphData
    /// (a point's value is hours, a day with data a bar of one hour). Points stand at their X value,
    /// counted in days from the graph's first day.
    /// </summary>
    public class ChartDataGraphConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var plots = values.OfType<List<GraphPointData>>().ToList();
            var texts = values.OfType<List<string>>().ToList();
            var days = values.OfType<List<bool>>().FirstOrDefault();
            var bounds = values.OfType<ChartBounds>().FirstOrDefault() ?? new ChartBounds { Top = 1, Right = days?.Count ?? 0 };
            var firstDay = DateTime.Today;
            var xAxisTexts = texts.ElementAtOrDefault(0) ?? new List<string>();
            var yAxisTexts = texts.ElementAtOrDefault(1) ?? new List<string> { string.Empty };
            if (typeof(BarGraphData).IsAssignableFrom(targetType))
            {
                var bars = plots.FirstOrDefault()?.Select(point => new BarData { ActivityDate = firstDay.AddDays(point.XValue), ActivityData = TimeSpan.FromHours(point.YValue) })
                           ?? days?.Select((hasData, day) => new BarData { ActivityDate = firstDay.AddDays(day), ActivityData = TimeSpan.FromHours(hasData ? 1 : 0), IsDataExists = hasData });
                return new BarGraphData
                {
                    XAxisMinDate = firstDay.AddDays(bounds.Left),
                    XAxisMaxDate = firstDay.AddDays(bounds.Right - 1),
                    YAxisMinValue = bounds.Bottom,
                    YAxisMaxValue = bounds.Top,
                    XAxisTexts = xAxisTexts,
                    YAxisTexts = yAxisTexts,
                    ListOfBarData = bars?.ToList() ?? new List<BarData>(),
                };
            }

            List<GraphPointInfo> Points(List<GraphPointData> plot) =>
                plot?.Select(point => new GraphPointInfo { ActivityDate = firstDay.AddDays(point.XValue), ActivityData = point.YValue }).ToList() ?? new List<GraphPointInfo>();
            return new LinearGraphData
            {
                XAxisMinDate = firstDay.AddDays(bounds.Left),
                XAxisMaxDate = firstDay.AddDays(bounds.Right - 1),
                YAxisMinValue = bounds.Bottom,
                YAxisMaxValue = bounds.Top,
                XAxisTexts = xAxisTexts,
                YAxisTexts = yAxisTexts,
                FirstLinearGraphData = Points(plots.ElementAtOrDefault(0)),
                SecondLinearGraphData = Points(plots.ElementAtOrDefault(1)),
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
