using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Model;
using Pelvitix.PellaRel.Domain.UserManagement;

namespace Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Interfaces
{
    /// <summary>
    /// The patient's mLife inbox: messages downloaded from the patient's message box and kept on
    /// the phone, with the count of unread ones.
    /// </summary>
    public interface IMLifeInboxService
    {
        BehaviorSubject<int> UnreadMessageCount { get; }

        MLifeMessage GetMessageDetails(Guid messageId, CareLinkIdentity careLinkIdentity, UserAccountState userAccountState);

        IEnumerable<MLifeMessage> GetMLifeMessages();

        Task GetMLifeMessagesFromCloud(CareLinkIdentity careLinkIdentity, string language, MLifeQueryModel queryModel, string messageBoxId, string tenantId, CancellationToken token);

        void UpdateMessageStatusToRead(Guid messageId);
    }

    /// <summary>
    /// The mLife messages kept on the phone.
    /// </summary>
    public interface IMLifeInboxRepository
    {
        DateTime LastUpdatedDateTime { get; set; }

        void SaveMessages(IEnumerable<MLifeMessage> incomingMessages);

        void UpdateMessageStatusToRead(Guid messageId);

        List<MLifeMessage> GetAllMessages();

        MLifeMessage GetMessage(Guid messageId);

        void ClearAllMessages();
    }
}
