using System;

namespace Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider.Models
{
    /// <summary>
    /// Patient data sharing settings of the feature configuration: how long downloaded health data
    /// stays fresh, and the oldest date that may be fetched.
    /// </summary>
    public class PdsConfiguration
    {
        public int ExpiryTimeInMins { get; set; } = 60;

        public DateTime OldestFetchedDate { get; set; } = DateTime.MinValue;
    }
}
