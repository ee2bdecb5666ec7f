using System;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Models;

namespace Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces
{
    public interface ITransmissionRepository
    {
        /// <summary>
        /// Save transmission messages to the local database
        /// </summary>
        /// <param name="transmissions">
        /// Transmission Data to be saved
        /// </param>
        void SaveTransmissionHistoryToLocalDB(Transmissions transmissions);

        /// <summary>
        ///  Get Transmissions
        /// </summary>
        TransmissionsModel GetTransmissions();

        /// <summary>
        /// Get the timestamp at which transmission history was last updated in local DB
        /// </summary>
        DateTime LastDateTimeTransmissionHistoryUpdated { get; }

        /// <summary>
        /// Update Transmission Data in the Local DB to Read Status
        /// </summary>
        void UpdateTransmissionStatusToRead(DateTime messageDateTime);
    }
}
