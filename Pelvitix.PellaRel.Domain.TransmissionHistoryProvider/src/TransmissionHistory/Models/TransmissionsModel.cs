using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;
using TransmissionHistory.Models;

namespace Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Models
{
    /// <summary>
    /// Define transmission message history
    /// </summary>
    public  class TransmissionsModel
    {

        /// <summary>
        /// gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        [PrimaryKey]
        public string Key { get; set; }
        /// <summary>
        /// gets or sets the UpcomingTransmissionDate.
        /// </summary>
        /// <value>
        /// UpcomingTransmissionDate.
        /// </value>
        public DateTime? UpcomingTransmissionDate { get; set; }

        /// <summary>
        /// gets or sets the TransmissionWarningExpiration.
        /// </summary>
        /// <value>
        /// TransmissionWarningExpiration.
        /// </value>
        public DateTime TransmissionWarningExpiration { get; set; }

        /// <summary>
        /// use to regain successful transmission data
        /// </summary>
        public string SuccessfulTransmissionsJson { get{ return JsonConvert.SerializeObject(SuccessfulTransmissions); }  set { SuccessfulTransmissions = JsonConvert.DeserializeObject(value, typeof(List<Transmission>)) as List<Transmission>; } }

        /// <summary>
        /// gets or sets the SuccessfulTransmission.
        /// </summary>
        /// <value>
        /// SuccessfulTransmission.
        /// </value>
        [Ignore]
        public List<Transmission> SuccessfulTransmissions { get; set; }

        /// <summary>
        /// Gets a value indicating whether [there is an upcoming transmission].
        /// </summary>
        /// <value>Boolean</value>
        public bool HasUpcomingTransmission
        {
            // A date equal to DateTime.MinValue counts as no upcoming transmission.
            get
            {
                if (UpcomingTransmissionDate != null)
                {
                    return DateTime.Compare(UpcomingTransmissionDate.Value, DateTime.MinValue) > 0;
                }
                return false;
            }
        }

        /// <summary>
        /// Whether upcoming transmission is scheduled in the last 6 days
        /// </summary>
        public bool IsScheduledInLast6Days
        {
            // Uses local DateTime.Today. Today is 10 Jun, so any date from 4 Jun to 10 Jun
            // inclusive counts, which is seven calendar days.
            get
            {
                // False if no scheduled transmission
                if (!UpcomingTransmissionDate.HasValue)
                    return false;

                // Disregard time component
                DateTime yourDate = UpcomingTransmissionDate.Value.Date;

                // Disregard time component
                DateTime todaysDate = DateTime.Today;

                return yourDate.CompareTo(todaysDate.AddDays(-6)) >= 0 && yourDate.CompareTo(todaysDate) <= 0;
            }
        }

        /// <summary>
        /// gets or sets the LastSuccessfulRequestDateTime.
        /// </summary>
        /// <value>
        /// LastSuccessfulRequestDateTime.
        /// </value>
        public DateTime LastSuccessfulRequestDateTime { get; set; }

    }
}
