/*
 * Stores blood pressure readings in the domain database and reads them back by calendar day.
 * InsertEntry saves a reading and then pushes it on BloodPressureMeasurementDataChangeEvent. The
 * queries load every stored reading and filter in memory, and Remove14MonthsOldData deletes
 * readings by age. StartDatabaseService creates the table the other methods use.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services
{
    /// <summary>
    /// Keeps the blood pressures in the domain database.
    /// </summary>
    public class BloodPressureMeasurementDataService : IBloodPressureMeasurementDataService
    {
        private readonly IRepository _repository;
        /// <summary>
        /// A plain subject: subscribers get only readings inserted after they subscribed, each one
        /// after it is stored.
        /// </summary>
        private readonly Subject<BloodPressureMeasurementData> _bloodPressureDataChanged = new Subject<BloodPressureMeasurementData>();
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(BloodPressureMeasurementDataService));

        /// <summary>
        /// Without a repository, the domain database of the app's repository factory.
        /// </summary>
        public BloodPressureMeasurementDataService(IRepository repository)
        {
            _repository = repository ?? ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);
        }

        public IObservable<BloodPressureMeasurementData> BloodPressureMeasurementDataChangeEvent => _bloodPressureDataChanged;

        public void StartDatabaseService()
        {
            _repository.CreateDatabaseTable<BloodPressureMeasurementData>();
        }

        public void InsertEntry(BloodPressureMeasurementData entry)
        {
            _repository.AddEntry(entry);
            Logger.Information("Blood pressure saved for {Date}", entry.MeasurementTime.Date);
            _bloodPressureDataChanged.OnNext(entry);
        }

        public BloodPressureMeasurementData FetchEntry(DateTime date, bool isFirstEntryOfDay)
        {
            // Compares date parts only, so the time of day is ignored. Readings are sorted by
            // time, so isFirstEntryOfDay picks the earliest reading of the day and otherwise the
            // latest; the result is null on a day with none.
            var ofDay = _repository.GetAllEntries<BloodPressureMeasurementData>().Where(entry => entry.MeasurementTime.Date == date.Date).OrderBy(entry => entry.MeasurementTime);
            return isFirstEntryOfDay ? ofDay.FirstOrDefault() : ofDay.LastOrDefault();
        }

        public DateTime? FetchFirstEntryDate()
        {
            var entries = _repository.GetAllEntries<BloodPressureMeasurementData>();
            // Null when there are no readings; otherwise the day of the earliest reading, with its
            // time dropped.
            return entries.Count == 0 ? null : entries.Min(entry => entry.MeasurementTime).Date;
        }

        public void Remove14MonthsOldData(DateTime today)
        {
            // A reading is removed when its day is before today's date minus 14 months. With today
            // on the 10th, a reading from the 10th of the month 14 months back stays and one from
            // the 9th goes.
            foreach (var entry in _repository.GetAllEntries<BloodPressureMeasurementData>().Where(entry => entry.MeasurementTime.Date < today.Date.AddMonths(-14)))
            {
                _repository.DeleteEntry<BloodPressureMeasurementData>(entry.Id);
            }
        }
    }
}
