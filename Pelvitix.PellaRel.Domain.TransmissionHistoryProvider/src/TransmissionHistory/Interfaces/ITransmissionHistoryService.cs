using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using TransmissionHistory.Models;

namespace Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces
{
    /// <summary>
    /// Transmissions are keyed by their DateTime; lookups and read updates need the exact stored
    /// value.
    /// </summary>
    public  interface ITransmissionHistoryService
    {
        /// <summary>
        /// Gets the count of unread transmissions on the patient dashboard
        /// </summary>
        BehaviorSubject<int> UnreadTransmissionCount { get; }
        /// <summary>
        /// Get Details of Transmission message by ID
        /// </summary>
        Transmission GetTransmissionMessageDetails(DateTime id);
        
        
        /// <summary>
        /// DateTime.MinValue when nothing is stored or no date is scheduled.
        /// </summary>
        DateTime GetUpcomingTransmissionDate();
        /// <summary>
        /// Update Transmission message status to Read
        /// </summary>
        void UpdateTransmissionMessageStatusToRead(DateTime messageDateTime);

        /// <summary>
        /// Gets the transmission messages.
        /// </summary>
        IEnumerable<Transmission> GetTransmissions();
 
        /// <summary>
        /// Get the transmission messages from cloud
        /// </summary>
        Task GetTransmissionHistoryFromCloud(CareLinkIdentity careLinkIdentity, TriggerEventSource triggerEventSource);

        /// <summary>
        /// DateTime.MinValue when no record is stored or it cannot be read.
        /// </summary>
        DateTime GetTransmissionWarningExpiration();
    }
}
