using System;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services
{
    /// <summary>
    /// The blood pressures the patient entered, kept on the phone.
    /// </summary>
    public interface IBloodPressureMeasurementDataService
    {
        /// <summary>
        /// Publishes each blood pressure saved.
        /// </summary>
        IObservable<BloodPressureMeasurementData> BloodPressureMeasurementDataChangeEvent { get; }

        void StartDatabaseService();

        void InsertEntry(BloodPressureMeasurementData entry);

        /// <summary>
        /// The day's first blood pressure, or its last, or null when the day has none.
        /// </summary>
        BloodPressureMeasurementData FetchEntry(DateTime date, bool isFirstEntryOfDay);

        /// <summary>
        /// The day of the first blood pressure, or null when there is none.
        /// </summary>
        DateTime? FetchFirstEntryDate();

        /// <summary>
        /// Removes the blood pressures of more than 14 months before today.
        /// </summary>
        void Remove14MonthsOldData(DateTime today);
    }
}
