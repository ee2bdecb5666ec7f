namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model
{
    /// <summary>
    /// One point of a vitals or activity graph: its place on the X axis (the day), its value, and
    /// the texts of its Y-axis variance, if any.
    /// </summary>
    public class GraphPointData
    {
        public GraphPointData(float xValue, float yValue, List<string> yAxisVariance = null)
        {
            XValue = xValue;
            YValue = yValue;
            YAxisVariance = yAxisVariance;
        }

        public float XValue { get; }

        public float YValue { get; }

        public List<string> YAxisVariance { get; }
    }

    /// <summary>
    /// The value range a graph shows on each axis.
    /// </summary>
    public class ChartBounds
    {
        public float Top { get; set; }

        public float Bottom { get; set; }

        public float Left { get; set; }

        public float Right { get; set; }
    }

    /// <summary>
    /// What a view model computes for a graph: its one or two plots, its bounds, its Y-axis labels
    /// and the average drawn across it.
    /// </summary>
    public class ChartData
    {
        public List<GraphPointData> FirstGraphPlotData { get; } = new List<GraphPointData>();

        public List<GraphPointData> SecondGraphPlotData { get; } = new List<GraphPointData>();

        public ChartBounds GraphBounds { get; set; } = new ChartBounds();

        public List<string> YAxisMinors { get; set; } = new List<string>();

        public float AverageValue { get; set; }
    }
}
