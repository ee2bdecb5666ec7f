/*
 * Caches patient health responses in the local repository, with one table each for heart rate,
 * active movement and transmission logs. Each public Cache method delegates to a private Store
 * method. That method first purges stale flagged rows, then builds a row whose range is truncated
 * to midnight. It reuses the key of any row already stored for that range and writes the row with
 * InsertOrUpdateEntry. The Get methods find rows by exact date equality, so callers must pass
 * midnight values for a lookup to hit.
 */
using System;
using System.Globalization;
using System.Linq;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Newtonsoft.Json;
using Serilog;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.PatientDataSharing.Services
{
    public class PatientHealthDataRepository : IPatientHealthDataRepository
    {
        /// <summary>
        /// Single store for all three cache tables, set once in the constructor and used by every
        /// method.
        /// </summary>
        private readonly IRepository v_PdsRepository;
        /// <summary>
        /// Rebuilt from the global Serilog logger on each access, so it follows whatever Log.Logger
        /// is at call time, tagged with this class as SourceContext.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext("SourceContext", "PatientHealthDataRepository");

        /// <summary>
        /// A supplied repository wins; otherwise the factory, itself falling back to the
        /// application container, supplies one for the PellaRelPds context. All three tables are
        /// created here so later reads and writes can assume they exist.
        /// </summary>
        public PatientHealthDataRepository(IRepositoryFactory repositoryFactory = null, IRepository repository = null)
        {
            if (repositoryFactory == null)
            {
                repositoryFactory = ApplicationContainer.Resolve<IRepositoryFactory>();
            }

            v_PdsRepository = repository;
            if (repository == null)
            {
                v_PdsRepository = repositoryFactory.GetRepository(RepositoryContext.PellaRelPds);
            }

            v_PdsRepository.CreateDatabaseTable<HeartRateCache>();
            v_PdsRepository.CreateDatabaseTable<ActiveMomentCache>();
            v_PdsRepository.CreateDatabaseTable<TransmissionLogCache>();
        }

        #region CACHE HEART RATE RESPONSE

        /// <summary>
        /// Returns false without writing when response is null; otherwise returns the result of the
        /// insert or update.
        /// </summary>
        public bool CacheHeartRateResponse(DateTime startDate, DateTime endDate, HeartRateResponse response)
        {
            return StoreAverageHeartRateOverRangeFromResponse(startDate, endDate, response);
        }

        private bool StoreAverageHeartRateOverRangeFromResponse(DateTime startDate, DateTime endDate, HeartRateResponse response)
        {
            if (response == null)
            {
                return false;
            }

            // Housekeeping runs on each store call. Only rows flagged by IsCachedDataToBeDeleted
            // are candidates, and only those created more than 24 hours before now are removed;
            // unflagged rows are never deleted here.
            var cachedHeartRateList = v_PdsRepository.GetAllEntries<HeartRateCache>().Where(x => x.IsDataToBeDeleted).ToList();
            if (cachedHeartRateList.Any())
            {
                foreach (var cachedHeartRate in cachedHeartRateList)
                {
                    if (cachedHeartRate.CreatedAtUtc < DateTime.UtcNow.AddHours(-24))
                    {
                        // Invariant culture keeps the logged date text the same on every device
                        // locale.
                        Logger.Debug("Delete old heart rate data of date range " + cachedHeartRate.AverageSampleStartDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture) + " to " + cachedHeartRate.AverageSampleEndDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture));
                        v_PdsRepository.DeleteEntry<HeartRateCache>(cachedHeartRate.Key);
                    }
                }
            }

            // Dates are stored as .Date, dropping the time of day, so 10:30 on the 3rd to 18:00 on
            // the 9th is keyed as midnight of each day. CreatedAtUtc is the clock the 24-hour
            // purge compares against.
            var averageHeartRateOverRange = new HeartRateCache
            {
                AverageSampleStartDate = startDate.Date,
                AverageSampleEndDate = endDate.Date,
                IsDataToBeDeleted = IsCachedDataToBeDeleted(startDate, endDate),
                DayTimeAverage = response.AverageHeartRateOverRange.AverageDayHeartRate,
                NightTimeAverage = response.AverageHeartRateOverRange.AverageNightHeartRate,
                CreatedAtUtc = DateTime.UtcNow,
                HeartRateDataJson = JsonConvert.SerializeObject(response.HeartRateData)
            };

            // The lookup uses the truncated dates, so a row already stored for this range is
            // found. Copying its Key hands InsertOrUpdateEntry the same primary key, keeping the
            // one row per range that the lookups expect.
            var cachedHeartRateOverRange = GetAverageHeartRateOverRangeFromDatabase(startDate.Date, endDate.Date);
            if (cachedHeartRateOverRange != null)
            {
                averageHeartRateOverRange.Key = cachedHeartRateOverRange.Key;
            }

            var result = v_PdsRepository.InsertOrUpdateEntry(averageHeartRateOverRange);

            if (result)
            {
                Logger.Debug("Inserted heart rate data of date range " + averageHeartRateOverRange.AverageSampleStartDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture) + " to " + averageHeartRateOverRange.AverageSampleEndDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture));
            }

            return result;
        }

        /// <summary>
        /// Matches both stored dates by exact equality, and the store methods write them as
        /// midnight values, so any time of day in an argument makes the lookup miss. If several
        /// rows match, the first one returned is used.
        /// </summary>
        public HeartRateCache GetAverageHeartRateOverRangeFromDatabase(DateTime startDate, DateTime endDate)
        {
            if (v_PdsRepository == null)
            {
                return null;
            }

            var cachedHeartRateList = v_PdsRepository.GetAllEntries<HeartRateCache>().Where(x => x.AverageSampleStartDate == startDate && x.AverageSampleEndDate == endDate).ToList();
            if (cachedHeartRateList.Count > 0)
            {
                // Only one record will be persisted.
                return cachedHeartRateList[0];
            }

            return null;
        }
        #endregion

        #region CACHE ACTIVE MOVEMENT RESPONSE
        /// <summary>
        /// Same exact-match rule as the heart rate lookup: both arguments must be midnight values
        /// to find a stored row.
        /// </summary>
        public ActiveMomentCache GetAverageActiveMovementOverRangeFromDatabase(DateTime startDate, DateTime endDate)
        {
            if (v_PdsRepository == null)
            {
                return null;
            }

            var cachedActiveMovementList = v_PdsRepository.GetAllEntries<ActiveMomentCache>().Where(x => x.AverageSampleStartDate == startDate && x.AverageSampleEndDate == endDate).ToList();
            if (cachedActiveMovementList.Count > 0)
            {
                // Only one record will be persisted.
                return cachedActiveMovementList[0];
            }

            return null;
        }

        public bool CacheActiveMovementResponse(DateTime startDate, DateTime endDate, LinqIIActiveMovementResponse response)
        {
            return StoreAverageActiveMovementOverRangeFromResponse(startDate, endDate, response);
        }

        /// <summary>
        /// Same sequence as the heart rate store: purge stale flagged rows, build a row with
        /// truncated dates, reuse an existing key, then insert or update.
        /// </summary>
        private bool StoreAverageActiveMovementOverRangeFromResponse(DateTime startDate, DateTime endDate, LinqIIActiveMovementResponse response)
        {
            if (response == null)
            {
                return false;
            }

            // Scans ActiveMomentCache rows and deletes flagged ones created more than 24 hours
            // ago.
            var cachedHeartRateList = v_PdsRepository.GetAllEntries<ActiveMomentCache>().Where(x => x.IsDataToBeDeleted).ToList();
            if (cachedHeartRateList.Any())
            {
                foreach (var cachedHeartRate in cachedHeartRateList)
                {
                    if (cachedHeartRate.CreatedAtUtc < DateTime.UtcNow.AddHours(-24))
                    {
                        Logger.Debug("Delete old active movement data of date range " + cachedHeartRate.AverageSampleStartDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture) + " to " + cachedHeartRate.AverageSampleEndDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture));
                        v_PdsRepository.DeleteEntry<ActiveMomentCache>(cachedHeartRate.Key);
                    }
                }
            }

            // ActiveMovementTime keeps the response's nullable average; the full activity data is
            // kept only as JSON text.
            var averageActiveMovementOverRange = new ActiveMomentCache
            {
                AverageSampleStartDate = startDate.Date,
                AverageSampleEndDate = endDate.Date,
                IsDataToBeDeleted = IsCachedDataToBeDeleted(startDate, endDate),
                ActiveMovementTime = response.AverageActivityOverRange,
                CreatedAtUtc = DateTime.UtcNow,
                ActiveMovementDataJson = JsonConvert.SerializeObject(response.ActivityData)
            };

            var cachedActiveMovementOverRange = GetAverageActiveMovementOverRangeFromDatabase(startDate.Date, endDate.Date);
            if (cachedActiveMovementOverRange != null)
            {
                averageActiveMovementOverRange.Key = cachedActiveMovementOverRange.Key;
            }
            var result = v_PdsRepository.InsertOrUpdateEntry(averageActiveMovementOverRange);
            if (result)
            {
                Logger.Debug("Inserted active movement data of date range " + averageActiveMovementOverRange.AverageSampleStartDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture) + " to " + averageActiveMovementOverRange.AverageSampleEndDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture));
            }
            return result;
        }
        #endregion

        #region CACHE TRANSMISSIONLOG RESPONSE
        /// <summary>
        /// Matches TransmissionLogStartDate and TransmissionLogEndDate exactly, so pass midnight
        /// values, because the store writes dates truncated to the day.
        /// </summary>
        public TransmissionLogCache GetTransmissionLogsOverRangeFromDatabase(DateTime startDate, DateTime endDate)
        {
            if (v_PdsRepository == null)
            {
                return null;
            }

            var cachedTransmissionLogList = v_PdsRepository.GetAllEntries<TransmissionLogCache>().Where(x => x.TransmissionLogStartDate == startDate && x.TransmissionLogEndDate == endDate).ToList();
            if (cachedTransmissionLogList.Count > 0)
            {
                // Only one record will be persisted.
                return cachedTransmissionLogList[0];
            }
            return null;
        }

        public bool CacheTransmissionLogsResponse(DateTime startDate, DateTime endDate, TransmissionsLogResponse response)
        {
            return StoreTransmissionLogOverRangeFromResponse(startDate, endDate, response);
        }

        /// <summary>
        /// Mirrors the other store methods, but no averages are kept, only the serialized list of
        /// transmission dates for the range.
        /// </summary>
        private bool StoreTransmissionLogOverRangeFromResponse(DateTime startDate, DateTime endDate, TransmissionsLogResponse response)
        {
            if (response == null)
            {
                return false;
            }

            var cachedTransmissionLogList = v_PdsRepository.GetAllEntries<TransmissionLogCache>().Where(x => x.IsDataToBeDeleted).ToList();
            if (cachedTransmissionLogList.Any())
            {
                foreach (var cachedTransmissionLog in cachedTransmissionLogList)
                {
                    if (cachedTransmissionLog.CreatedAtUtc < DateTime.UtcNow.AddHours(-24))
                    {
                        Logger.Debug("Delete old transmission log data of date range " + cachedTransmissionLog.TransmissionLogStartDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture) + " to " + cachedTransmissionLog.TransmissionLogEndDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture));
                        v_PdsRepository.DeleteEntry<TransmissionLogCache>(cachedTransmissionLog.Key);
                    }
                }
            }


            var averageTransmissionLogOverRange = new TransmissionLogCache
            {
                TransmissionLogStartDate = startDate.Date,
                TransmissionLogEndDate = endDate.Date,
                IsDataToBeDeleted = IsCachedDataToBeDeleted(startDate, endDate),
                CreatedAtUtc = DateTime.UtcNow,
                TransmissionLogDateListJson = JsonConvert.SerializeObject(response.TransmissionDates)
            };

            var cachedTransmissionLogOverRange = GetTransmissionLogsOverRangeFromDatabase(startDate.Date, endDate.Date);
            if (cachedTransmissionLogOverRange != null)
            {
                averageTransmissionLogOverRange.Key = cachedTransmissionLogOverRange.Key;
            }
            var result = v_PdsRepository.InsertOrUpdateEntry(averageTransmissionLogOverRange);
            if (result)
            {
                Logger.Debug("Inserted transmission log data of date range " + averageTransmissionLogOverRange.TransmissionLogStartDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture) + " to " + averageTransmissionLogOverRange.TransmissionLogEndDate.ToString("MMM dd, yyyy", CultureInfo.InvariantCulture));
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Returns false, sparing the row from the purge, for a whole calendar month or a
        /// Sunday-to-Saturday range, and true otherwise. For example, the 1st to the 31st of a
        /// 31-day month fails the outer test and is kept. A Sunday to the next Saturday fails the
        /// inner test and is kept. A Tuesday the 5th to a Friday the 22nd is flagged.
        /// </summary>
        private bool IsCachedDataToBeDeleted(DateTime startDate, DateTime endDate)
        {
            // Checks only that start is the 1st and that end is the last day of end's own month,
            // so a span covering several whole months also counts.
            if (startDate.Day != 1 || endDate.Day != DateTime.DaysInMonth(endDate.Year, endDate.Month))
            {
                // Checks weekdays only, not length, so any Sunday start with any Saturday end is
                // kept, including spans of several weeks.
                if ((startDate.DayOfWeek != DayOfWeek.Sunday) || (endDate.DayOfWeek != DayOfWeek.Saturday))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
