/*
 * Holds active-movement results for a date range: a bar-graph dataset, hour and minute averages
 * already formatted as text, and the individual measurement points. All members are plain stored
 * properties except ActiveMovementPoints, which re-sorts whatever list it is given. DataExists is
 * a separate flag set by the caller and is not derived from the points or the graph.
 */
using Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl;
using Pelvitix.PellaRel.Application.Core.Services.PatientDataSharing.Model;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Pelvitix.PellaRel.Application.Core.Services.PatientDataSharingService.Model
{
    public class ActiveMovementData
    {
        public ActiveMovementData()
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

        BarGraphData graphData;
        public BarGraphData GraphData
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

        /// <summary>
        /// The averages are stored as ready-to-show strings, so no number formatting happens here.
        /// </summary>
        string hourAverageValue;
        public string HourAverageValue
        {
            get
            {
                return hourAverageValue;
            }
            set
            {
                hourAverageValue = value;
            }

        }

        string minuteAverageValue;
        public string MinuteAverageValue
        {
            get
            {
                return minuteAverageValue;
            }
            set
            {
                minuteAverageValue = value;
            }

        }

        List<ActiveMovementModel> activeMovementPoints;
        public List<ActiveMovementModel> ActiveMovementPoints
        {
            get
            {
                return activeMovementPoints;
            }
            // The setter stores a new list sorted newest first by Date, so later changes to the
            // caller's list are not seen here. Items added through the getter are not re-sorted.
            // Assigning null throws, because LINQ's OrderByDescending rejects a null source.
            set
            {
                activeMovementPoints = value.OrderByDescending(x => x.Date).ToList();
            }

        }
    }
}
