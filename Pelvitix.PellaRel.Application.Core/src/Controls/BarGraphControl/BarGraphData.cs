/*
 * Holds a bar graph's axis ranges, labels and units, and places each bar by its whole-day offset
 * from the x-axis start date. The x-axis range is counted in days between XAxisMinDate and
 * XAxisMaxDate. Each read of ListOfBarData recomputes bar positions from the current XAxisMinDate,
 * so that date should be set before the bars are read.
 */
using Microsoft.Maui.Controls;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl
{
    public class BarGraphData
    {
        #region Private Variables

        private List<BarData> _barData;
        /// <summary>
        /// MinValue doubles as the "not set" marker that CalculateBarData checks before positioning
        /// bars.
        /// </summary>
        private System.DateTime _xAxisMinDate = System.DateTime.MinValue;
        private System.DateTime _xAxisMaxValue = System.DateTime.MaxValue;
        private double _minYaxisValue = 0.0f;
        private double _maxYaxisValue = 1.0f;
        private List<string> _xAxisText = new List<string>();
        private List<string> _yAxisText = new List<string>();
        private string _xAxisUnit = string.Empty;
        private string _yAxisUnit = string.Empty;
        #endregion

        #region Public Propeties
        public int XAxisMinValue { get => 0; }

        public int XAxisMaxValue
        {
            get
            {
                // Time of day is dropped so partial days do not shorten the count.
                var maxDate = this.XAxisMaxDate.Date;
                var minDate = this.XAxisMinDate.Date;
                var totalDays = maxDate.Subtract(minDate.Date).Days;

                // Counts both end days as slots: a minimum on day 3 and a maximum on day 9 give 6
                // + 1 = 7.
                return totalDays + 1;
            }
        }

        public System.DateTime XAxisMinDate
        {
            get => _xAxisMinDate;
            set
            {
                _xAxisMinDate = value;
            }
        }

        public System.DateTime XAxisMaxDate
        {
            get => _xAxisMaxValue;
            set
            {
                _xAxisMaxValue = value;
            }
        }

        public double YAxisMinValue
        {
            get => _minYaxisValue;
            set
            {
                _minYaxisValue = value;
            }
        }

        public double YAxisMaxValue
        {
            get => _maxYaxisValue;
            set
            {
                _maxYaxisValue = value;
            }
        }

        public List<string> XAxisTexts
        {
            get => _xAxisText;
            set
            {
                _xAxisText = value;
            }
        }

        public List<string> YAxisTexts
        {
            get => _yAxisText;
            set
            {
                _yAxisText = value;
            }
        }

        public string XAxisUnit
        {
            get => _xAxisUnit;
            set
            {
                _xAxisUnit = value;
            }
        }

        public string YAxisUnit
        {
            get => _yAxisUnit;
            set
            {
                _yAxisUnit = value;
            }
        }

        public List<BarData> ListOfBarData
        {
            get
            {
                // The getter rewrites BarPosition on the stored items every time it is read.
                CalculateBarData();
                return _barData;
            }
            set
            {
                _barData = value;
            }
        }
        #endregion

        #region Private Methods
        private void CalculateBarData()
        {
            // If the minimum date is still MinValue or no bars were assigned, positions are left
            // as they were.
            if (this.XAxisMinDate != System.DateTime.MinValue
                && this._barData != null)
            {
                foreach(var _barDataData in this._barData)
                {
                    var _barDataDataDate = _barDataData.ActivityDate.Date;
                    // A bar dated on the minimum day gets position 0, and one two days later gets
                    // 2. A bar dated before the minimum gets a negative position.
                    _barDataData.BarPosition = _barDataDataDate.Subtract(this.XAxisMinDate.Date).Days;
                }
            }
        }
        #endregion
    }
}
