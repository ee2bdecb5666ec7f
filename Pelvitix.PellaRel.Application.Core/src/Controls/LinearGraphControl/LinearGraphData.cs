namespace Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// LinearGraphData.
    /// </summary>
    public class LinearGraphData
    {
        private List<GraphPointInfo> firstLinearGraphData;
        private List<GraphPointInfo> secondLinearGraphData;
        private DateTime xAxisMinDate;
        private DateTime xAxisMaxDate;
        private double yAxisMinValue;
        private double yAxisMaxValue;
        private List<string> xAxisTexts;
        private List<string> yAxisTexts;
        private string yAxisUnit;
        private string xAxisHeaderText;

        /// <summary>
        /// Gets the x-axis minimum value.
        /// </summary>
        /// <value>
        /// The x-axis minimum value.
        /// </value>
        public int XAxisMinValue => 0;

        /// <summary>
        /// Gets the x-axis maximum value.
        /// </summary>
        /// <value>
        /// The x-axis maximum value.
        /// </value>
        public int XAxisMaxValue => (this.XAxisMaxDate.Date - this.XAxisMinDate.Date).Days + 1;

        /// <summary>
        /// Gets or sets the x-axis minimum date.
        /// </summary>
        /// <value>
        /// The x-axis minimum date.
        /// </value>
        public DateTime XAxisMinDate
        {
            // The start date is the zero point for every point position and for the range width.
            get
            {
                return this.xAxisMinDate;
            }

            set
            {
                this.xAxisMinDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the x-axis maximum date.
        /// </summary>
        /// <value>
        /// The x-axis maximum date.
        /// </value>
        public DateTime XAxisMaxDate
        {
            // Only the date part is used for the range width; the time of day has no effect.
            get
            {
                return this.xAxisMaxDate;
            }

            set
            {
                this.xAxisMaxDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-axis minimum value.
        /// </summary>
        /// <value>
        /// The y-axis minimum value.
        /// </value>
        public double YAxisMinValue
        {
            get
            {
                return this.yAxisMinValue;
            }

            set
            {
                this.yAxisMinValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the y-axis maximum value.
        /// </summary>
        /// <value>
        /// The y-axis maximum value.
        /// </value>
        public double YAxisMaxValue
        {
            get
            {
                return this.yAxisMaxValue;
            }

            set
            {
                this.yAxisMaxValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the x axis texts.
        /// </summary>
        /// <value>
        /// The x axis texts.
        /// </value>
        public List<string> XAxisTexts
        {
            get
            {
                return this.xAxisTexts;
            }

            set
            {
                this.xAxisTexts = value;
            }
        }

        /// <summary>
        /// Gets or sets the y axis texts.
        /// </summary>
        /// <value>
        /// The y axis texts.
        /// </value>
        public List<string> YAxisTexts
        {
            get
            {
                return this.yAxisTexts;
            }

            set
            {
                this.yAxisTexts = value;
            }
        }

        /// <summary>
        /// Gets or sets the y axis unit.
        /// </summary>
        /// <value>
        /// The y axis unit.
        /// </value>
        public string YAxisUnit
        {
            get
            {
                return this.yAxisUnit;
            }

            set
            {
                this.yAxisUnit = value;
            }
        }

        /// <summary>
        /// Gets or sets the x axis header text.
        /// </summary>
        /// <value>
        /// The x axis header text.
        /// </value>
        public string XAxisHeaderText
        {
            get
            {
                return this.xAxisHeaderText;
            }

            set
            {
                this.xAxisHeaderText = value;
            }
        }

        /// <summary>
        /// Gets or sets the first linear graph data.
        /// </summary>
        /// <value>
        /// The first linear graph data.
        /// </value>
        public List<GraphPointInfo> FirstLinearGraphData
        {
            get
            {
                // Positions are recomputed on every read, so changing XAxisMinDate after the
                // points are set still moves them; the points in the list are updated in place,
                // not copied.
                this.CalculateFirstLeanerData();
                return this.firstLinearGraphData;
            }

            set
            {
                this.firstLinearGraphData = value;
            }
        }

        /// <summary>
        /// Gets or sets the second linear graph data.
        /// </summary>
        /// <value>
        /// The second linear graph data.
        /// </value>
        public List<GraphPointInfo> SecondLinearGraphData
        {
            get
            {
                // Reading this property changes the Position of every point in the list, so reads
                // are not free of side effects.
                this.CalculateSecondLeanerData();
                return this.secondLinearGraphData;
            }

            set
            {
                this.secondLinearGraphData = value;
            }
        }

        /// <summary>
        /// Calculates the first leaner data.
        /// </summary>
        private void CalculateFirstLeanerData()
        {
            // A start date left at its default means no range is set yet, so positions from an
            // earlier calculation are kept as they are.
            if (this.XAxisMinDate != DateTime.MinValue)
            {
                // The setter accepts null, so a null series is skipped here and the getter returns
                // null.
                if (this.firstLinearGraphData != null)
                {
                    foreach (GraphPointInfo pointInfo in this.firstLinearGraphData)
                    {
                        // Position is whole calendar days from the start date, time of day
                        // ignored; e.g. start 3 Mar 23:00 and activity 5 Mar 01:00 give 2. Points
                        // dated before the start get a negative position.
                        pointInfo.Position = pointInfo.ActivityDate.Date.Subtract(this.XAxisMinDate.Date).Days;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates the second leaner data.
        /// </summary>
        private void CalculateSecondLeanerData()
        {
            // Same rule as the first series: with no start date set, the stored positions stay
            // unchanged.
            if (this.XAxisMinDate != DateTime.MinValue)
            {
                // A null second series is skipped the same way and returned as null.
                if (this.secondLinearGraphData != null)
                {
                    foreach (GraphPointInfo pointInfo in this.secondLinearGraphData)
                    {
                        // Uses the same day count as the first series so both lines share one
                        // horizontal scale.
                        pointInfo.Position = pointInfo.ActivityDate.Date.Subtract(this.XAxisMinDate.Date).Days;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinearGraphData" /> class.
        /// </summary>
        public LinearGraphData()
        {
            // Both series start empty, so reading them before any data is assigned gives an empty
            // list rather than null.
            this.firstLinearGraphData = new List<GraphPointInfo>();
            this.secondLinearGraphData = new List<GraphPointInfo>();
        }
    }
}
