/*
 * Keeps transmission history in the local database as a single TransmissionsModel row and
 * preserves read flags across refreshes. Saving reads the stored row, carries IsRead over to dates
 * that appear again in the new gateway data, deletes the old row and inserts a new one under a
 * fresh key. Every read goes through GetTransmissionHistoryFromDB, which takes the first row
 * returned. GetTransmissions logs errors and returns null, and marking a message read edits the
 * stored list and writes the row back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Models;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Serilog;
using TransmissionHistory.Models;

namespace Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory
{
    public class TransmissionRepository : ITransmissionRepository
        {
        private readonly IRepository _repository;
        private readonly ILogger _logger = Log.ForContext("SourceContext", nameof(TransmissionRepository));
        public TransmissionRepository(IRepository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }
            _repository = repository;
            // The table is created here so that later GetAllEntries and InsertOrUpdateEntry calls
            // find it.
            _repository.CreateDatabaseTable<TransmissionsModel>();
        }

        public DateTime LastDateTimeTransmissionHistoryUpdated
        {
            get
            {
                var transmissionsModel = GetTransmissionHistoryFromDB();

                if (transmissionsModel == null)
                {
                    _logger.Warning("GetTransmissionHistoryFromDB returned null");
                    // MinValue stands for no stored history, so any real save time compares later.
                    return DateTime.MinValue;
                }

                // Set to DateTime.UtcNow at save time, so this value is in UTC.
                return transmissionsModel.LastSuccessfulRequestDateTime;
            }
        }
        public TransmissionsModel GetTransmissions()
        {
            TransmissionsModel transmissionsModel = null;
            try
            {
                transmissionsModel = GetTransmissionHistoryFromDB();
            }
            catch (Exception e)
            {
                // An error is logged and the caller gets null, the same result as an empty table.
                _logger.Error(e, "Error while retrieving transmission history");
            }
            return transmissionsModel;
        }

        public void SaveTransmissionHistoryToLocalDB(Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.Transmissions transmissions)
        {
            try
            {
                var transmissionsList = _repository.GetAllEntries<TransmissionsModel>();

                // Initializing with null to avoid crash while trying to access 1st index
                List<Transmission> successfulTransmissionRead = null;

                if (transmissionsList != null && transmissionsList.Any())
                {
                    // These are the read flags from the previous save, used to keep messages the
                    // patient already opened marked as read.
                    successfulTransmissionRead = transmissionsList[0].SuccessfulTransmissions;
                }

                var successfulTransmissions = new List<Transmission>();

                var successfulTransmissionReadDate = new List<DateTime>();

                // When the new data has no dates, an empty list is saved and the previous history
                // is dropped.
                if (transmissions.SuccessfulTransmissionDates != null)
                {
                    if (successfulTransmissionRead != null && successfulTransmissionRead.Any())
                    {
                        // Example: stored A (read) and B (unread), incoming A and C, gives A read
                        // and C unread; B is dropped because it is not in the new data.
                        successfulTransmissionReadDate.AddRange(successfulTransmissionRead.
                            Where(successfulTransmission => successfulTransmission.IsRead)
                            .Select(successfulTransmission => successfulTransmission.TransmissionDate));
                    }

                    foreach (var transmissionDate in transmissions.SuccessfulTransmissionDates)
                    {
                        Transmission successfulTransmission = new Transmission { IsRead = false, TransmissionDate = transmissionDate };
                        // Contains matches on exact DateTime equality, so a date that differs only
                        // in its time of day counts as new and unread.
                        if (successfulTransmissionReadDate.Contains(transmissionDate))
                        {
                            successfulTransmission.IsRead = true;
                        }
                        successfulTransmissions.Add(successfulTransmission);
                    }
                }

                // Each save gets a new Guid key; because the old row is deleted below, the table
                // holds one row.
                var transmissionsModel = new TransmissionsModel
                {
                    Key = Guid.NewGuid().ToString(),
                    LastSuccessfulRequestDateTime = DateTime.UtcNow,
                    SuccessfulTransmissions = successfulTransmissions,
                    TransmissionWarningExpiration = transmissions.TransmissionWarningExpiration,
                    UpcomingTransmissionDate = transmissions.UpcomingTransmissionDate
                };

                if (transmissionsList != null && transmissionsList.Count > 0)
                {
                    // There can be atmost 1 entry
                    var firstEntryKey = transmissionsList[0].Key;
                    // Only the row read above is removed before the insert.
                    _repository.DeleteEntry<TransmissionsModel>(firstEntryKey);
                }

                _repository.InsertOrUpdateEntry(transmissionsModel);
                _logger.Information("Transmission data saved successfully");
            }
            catch (Exception exception)
            {
                // Errors are logged as a warning and not rethrown, so callers see no failure.
                _logger.Warning(exception, "Error while saving transmission data to repository");
            }
        }

        public void UpdateTransmissionStatusToRead(DateTime messageDateTime)
        {
            try
            {
                _logger.Information("Updating Message ID {MessageDateTime} to read", messageDateTime);
                var transmissionsModel = GetTransmissionHistoryFromDB();

                // Updating the read status in Transmission History
                if (transmissionsModel != null && transmissionsModel.SuccessfulTransmissions != null)
                {
                    // When no entry has exactly this date, FirstOrDefault returns null and setting
                    // IsRead throws; the catch below logs it and nothing is saved.
                    transmissionsModel.SuccessfulTransmissions.FirstOrDefault(x => x != null && x.TransmissionDate.Equals(messageDateTime)).IsRead = true;
                    // The row is written back under its existing key, and the list is stored again
                    // through SuccessfulTransmissionsJson.
                    _repository.InsertOrUpdateEntry(transmissionsModel);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Error while updating unread flag of message in repository");
            }
        }

        private TransmissionsModel GetTransmissionHistoryFromDB()
        {
            var transmissionsList = _repository.GetAllEntries<TransmissionsModel>();

            // Only the first row is used.
            if (transmissionsList != null && transmissionsList.Count > 0)
            {
                // There can be atmost 1 entry
                return transmissionsList[0];
            }
            // Null when the repository returns no list or an empty one.
            return null;
        }
    }
}
