/*
 * Declares the contracts for patient messages. IPatientMessageService is one source, with its own
 * unread count, message filter and reading-direction flag. IPatientMessageAggregateService joins
 * the sources and takes the source as an argument wherever a message is opened or marked read.
 * Refreshing from the cloud is asynchronous and takes a cancellation token. The aggregate's
 * refresh and paging also take, as arguments, whether there is network access and whether a user
 * is logged in.
 */
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces
{
    /// <summary>
    /// One source of patient messages.
    /// </summary>
    public interface IPatientMessageService
    {
        bool IsRTL { get; set; }

        /// <summary>
        /// A BehaviorSubject, so a new subscriber gets the latest count at once.
        /// </summary>
        BehaviorSubject<int> UnreadMessageCount { get; }

        MessageFilter MessageFilters { get; set; }

        IEnumerable<PatientMessage> GetMessages();

        /// <summary>
        /// Looks up one message by its string id for the given CareLink identity and account state.
        /// </summary>
        Task<PatientMessage> GetMessageDetail(string messageId, CareLinkIdentity careLinkIdentity, UserAccountState userAccountState);

        Task RefreshMessagesFromCloudAsync(CareLinkIdentity careLinkIdentity, TriggerEventSource triggerEventSource, DeviceType deviceType, UserAccountState userAccountState, CancellationToken token);

        void UpdateMessageAsRead(string messageId);
    }

    /// <summary>
    /// The patient messages of all sources together.
    /// </summary>
    public interface IPatientMessageAggregateService
    {
        BehaviorSubject<int> UnreadMessageCount { get; }

        bool IsRTL { get; set; }

        MessageFilter MessageFilters { get; set; }

        /// <summary>
        /// The source names the service that the message id belongs to.
        /// </summary>
        Task<PatientMessage> GetMessageDetail(IPatientMessageService source, string messageId, CareLinkIdentity carelinkIdentity, UserAccountState userAccountState);

        Task<IList<PatientMessage>> GetPagedMessage(CareLinkIdentity carelinkIdentity, TriggerEventSource triggerSource, bool hasNetworkAccess, bool hasUserLoggedIn, DeviceType deviceType, UserAccountState userAccountState, CancellationToken token);

        IEnumerable<PatientMessage> GetMessages();

        /// <summary>
        /// As with the details, the source names the service that holds the message to mark read.
        /// </summary>
        void UpdateMessageAsRead(IPatientMessageService source, string messageId);

        Task RefreshMessagesFromCloudAsync(CareLinkIdentity carelinkIdentity, TriggerEventSource triggerSource, bool hasNetworkAccess, bool hasUserLoggedIn, DeviceType deviceType, UserAccountState userAccountState, CancellationToken token);

        string GetLocalizedKeyForUrgency(MessageUrgency urgency);

        MessageUrgency GetPrioritiesForBannerToDisplay();
    }
}
