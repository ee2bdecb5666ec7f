/*
 * Holds heart-rate results for a date range. The linear-graph data carries two series: the first
 * is exposed as daytime points and the second as night-time points. The day and night average
 * rates are stored as preformatted strings. The point lists are computed on every read from
 * GraphData, so GraphData must be assigned before either list is read. DataExists is an
 * independent flag set by the caller.
 */
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService.Model
{
    public class HeartRateData
    {
        public HeartRateData()
        {
        }

        DateTime startDate;
        public DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }

        }

        DateTime endDate;
        public DateTime EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }

        }

        bool dataExists;
        public bool DataExists
        {
            get
            {
                return dataExists;
            }
            set
            {
                dataExists = value;
            }
        }


        LinearGraphData graphData;
        public LinearGraphData GraphData
        {
            get
            {
                return graphData;
            }
            set
            {
                graphData = value;
            }

        }

        string averageDayTimeHeartRate;
        public string AverageDayTimeHeartRate
        {
            get
            {
                return averageDayTimeHeartRate;
            }
            set
            {
                averageDayTimeHeartRate = value;
            }

        }

        string averageNightTimeHeartRate;
        public string AverageNightTimeHeartRate
        {
            get
            {
                return averageNightTimeHeartRate;
            }
            set
            {
                averageNightTimeHeartRate = value;
            }

        }

        /// <summary>
        /// Each read builds a fresh list, so sorting or editing the returned list does not affect
        /// GraphData.
        /// </summary>
        public List<GraphPointInfo> DayTimeHeartRatePoints
        {
            get
            {
                return GetDayTimeHeartRatePoints();
            }

        }

        /// <summary>
        /// Reads the first graph series, and throws if GraphData itself is null. A null or empty
        /// series gives an empty list rather than null. Otherwise the points are ordered newest
        /// first by ActivityDate; for example, dates of the 1st, 3rd and 2nd come back as the 3rd,
        /// 2nd and 1st.
        /// </summary>
        private List<GraphPointInfo> GetDayTimeHeartRatePoints()
        {

            if (GraphData.FirstLinearGraphData == null || !GraphData.FirstLinearGraphData.Any())
            {
                return new List<GraphPointInfo>();
            }

            return GraphData.FirstLinearGraphData.OrderByDescending(x => x.ActivityDate).ToList();
        }

        public List<GraphPointInfo> NightTimeHeartRatePoints
        {
            get
            {
                return GetNightTimeHeartRatePoints();
            }
        }
        /// <summary>
        /// Works the same way as the daytime version but reads the second series. The test is
        /// inverted, so the sorted list is returned on the non-empty branch and the empty list
        /// comes last.
        /// </summary>
        private List<GraphPointInfo> GetNightTimeHeartRatePoints()
        {

            if (GraphData.SecondLinearGraphData != null && GraphData.SecondLinearGraphData.Any())
            {
                return GraphData.SecondLinearGraphData.OrderByDescending(x => x.ActivityDate).ToList();
            }

            return new List<GraphPointInfo>();
        }
    }
}
