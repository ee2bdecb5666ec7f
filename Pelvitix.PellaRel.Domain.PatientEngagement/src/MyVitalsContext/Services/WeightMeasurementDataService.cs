/*
 * Stores weight readings and builds a daily view with changes. LastWeightOfEachDay reduces all
 * stored readings to the latest one per calendar day. FetchEntryWithVariance picks the days in
 * range, and WithVariance compares each with the day before and the day seven days before. The
 * unit and the thresholds come from the settings last passed to UpdateMyVitalsSettings, which are
 * the defaults until then, so that call must come first for results in the patient's unit.
 * Inserting a reading pushes it on MyVitalWeightDataChangeEvent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Subjects;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Serilog;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services
{
    /// <summary>
    /// Keeps the weights in the domain database, in kilograms, and gives them back in the unit of
    /// the settings with their changes since the day before and the week before.
    /// </summary>
    public class WeightMeasurementDataService : IWeightMeasurementDataService
    {
        private readonly IRepository _repository;
        private readonly Subject<WeightMeasurementData> _weightDataChanged = new Subject<WeightMeasurementData>();
        /// <summary>
        /// Read by AsPerSettings and WithVariance, and replaced whole by UpdateMyVitalsSettings.
        /// </summary>
        private MyVitalsSettings _settings = new MyVitalsSettings();
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(WeightMeasurementDataService));

        /// <summary>
        /// Without a repository, the domain database of the app's repository factory.
        /// </summary>
        public WeightMeasurementDataService(IRepository repository)
        {
            _repository = repository ?? ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);
        }

        public IObservable<WeightMeasurementData> MyVitalWeightDataChangeEvent => _weightDataChanged;

        public void StartDatabaseService()
        {
            _repository.CreateDatabaseTable<WeightMeasurementData>();
        }

        public void UpdateMyVitalsSettings(MyVitalsSettings settings)
        {
            // Keeps a MyVitalsSettings of its own, built from the given one, rather than holding
            // the caller's object.
            _settings = new MyVitalsSettings(settings);
        }

        public void InsertEntry(WeightMeasurementData entry)
        {
            _repository.AddEntry(entry);
            Logger.Information("Weight saved for {Date}", entry.MeasurementTime.Date);
            _weightDataChanged.OnNext(entry);
        }

        public List<WeightMeasurementDataWithVariance> FetchEntryWithVariance(DateTime startDate, DateTime endDate)
        {
            var lastOfDay = LastWeightOfEachDay();
            // Both ends of the range are inclusive by date. The lookups for the previous day and
            // week use the full dictionary, so the first day of the range still gets variances
            // from days before it.
            return lastOfDay.Where(day => day.Key >= startDate.Date && day.Key <= endDate.Date)
                .OrderBy(day => day.Key)
                .Select(day => WithVariance(day.Value, lastOfDay))
                .ToList();
        }

        public DateTime? FetchFirstEntryDate()
        {
            var entries = _repository.GetAllEntries<WeightMeasurementData>();
            return entries.Count == 0 ? null : entries.Min(entry => entry.MeasurementTime).Date;
        }

        public void Remove14MonthsOldData(DateTime today)
        {
            foreach (var entry in _repository.GetAllEntries<WeightMeasurementData>().Where(entry => entry.MeasurementTime.Date < today.Date.AddMonths(-14)))
            {
                _repository.DeleteEntry<WeightMeasurementData>(entry.Id);
            }
        }

        private Dictionary<DateTime, WeightMeasurementData> LastWeightOfEachDay()
        {
            // Readings with no weight are left out. A day whose readings all lack a weight
            // therefore has no entry, is missing from the results and cannot serve as a comparison
            // day.
            return _repository.GetAllEntries<WeightMeasurementData>()
                .Where(entry => entry.Weight.HasValue)
                .GroupBy(entry => entry.MeasurementTime.Date)
                .ToDictionary(day => day.Key, day => day.OrderBy(entry => entry.MeasurementTime).Last());
        }

        private WeightMeasurementDataWithVariance WithVariance(WeightMeasurementData entry, Dictionary<DateTime, WeightMeasurementData> lastOfDay)
        {
            // Weight keeps the stored kilograms, while WeightAsPerSettings holds the converted and
            // rounded value.
            var weight = AsPerSettings(entry.Weight.Value);
            var result = new WeightMeasurementDataWithVariance
            {
                MeasurementTime = entry.MeasurementTime,
                Weight = entry.Weight,
                WeightAsPerSettings = weight,
            };
            // Only the exact calendar day before counts; without a weight that day, the yesterday
            // fields keep their defaults. Example in kilograms: 80.0 yesterday and 80.6 today give
            // a gain of 0.6, shown as +0.6. It is flagged SignificantlyHigh only when above
            // WeightThresholdPerDay, so a gain equal to the threshold stays IdealOrNormal.
            if (lastOfDay.TryGetValue(entry.MeasurementTime.Date.AddDays(-1), out var yesterday))
            {
                var gain = (float)Math.Round(weight - AsPerSettings(yesterday.Weight.Value), 1);
                result.VarianceSinceYesterday = FormatVariance(gain);
                result.VarianceYesterdayStatus = gain > _settings.WeightThresholdPerDay ? StatisticalFlag.SignificantlyHigh : StatisticalFlag.IdealOrNormal;
            }

            // The same comparison against the day exactly seven days back and
            // WeightThresholdPerWeek; without a weight on that day, these fields stay unset.
            if (lastOfDay.TryGetValue(entry.MeasurementTime.Date.AddDays(-7), out var lastWeek))
            {
                var gain = (float)Math.Round(weight - AsPerSettings(lastWeek.Weight.Value), 1);
                result.VarianceSinceLastWeek = FormatVariance(gain);
                result.VarianceLastWeekStatus = gain > _settings.WeightThresholdPerWeek ? StatisticalFlag.SignificantlyHigh : StatisticalFlag.IdealOrNormal;
            }

            return result;
        }

        private float AsPerSettings(float kgs)
        {
            // Rounded to one decimal after conversion, so each gain is a difference of values that
            // are already rounded.
            return (float)Math.Round(_settings.IsInKgs ? kgs : WeightConverter.ConvertKgstoLbs(kgs), 1);
        }

        private static string FormatVariance(float gain)
        {
            // Three format sections: positive with a plus sign, negative with a minus sign, and
            // zero as 0.0. The decimal separator follows the current culture, so 0.6 may read
            // +0,6.
            return gain.ToString("+0.0;-0.0;0.0", CultureInfo.CurrentCulture);
        }
    }
}
