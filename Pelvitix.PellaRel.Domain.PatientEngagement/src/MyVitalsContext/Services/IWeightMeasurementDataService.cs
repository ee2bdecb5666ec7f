using System;
using System.Collections.Generic;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services
{
    /// <summary>
    /// The weights the patient entered, kept on the phone.
    /// </summary>
    public interface IWeightMeasurementDataService
    {
        /// <summary>
        /// Publishes each weight saved.
        /// </summary>
        IObservable<WeightMeasurementData> MyVitalWeightDataChangeEvent { get; }

        void StartDatabaseService();

        /// <summary>
        /// The settings whose unit and limits the weights with variance follow.
        /// </summary>
        void UpdateMyVitalsSettings(MyVitalsSettings settings);

        void InsertEntry(WeightMeasurementData entry);

        /// <summary>
        /// The last weight of each day from the start date to the end date, with its variances.
        /// </summary>
        List<WeightMeasurementDataWithVariance> FetchEntryWithVariance(DateTime startDate, DateTime endDate);

        /// <summary>
        /// The day of the first weight, or null when there is none.
        /// </summary>
        DateTime? FetchFirstEntryDate();

        /// <summary>
        /// Removes the weights of more than 14 months before today.
        /// </summary>
        void Remove14MonthsOldData(DateTime today);
    }
}
