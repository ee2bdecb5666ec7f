/*
 * Fetches one page of the patient's mLife message box over the network and hands it to a
 * repository that keeps the messages on the phone. Reading a message's details and listing
 * messages use only the stored messages. UnreadMessageCount is recomputed from the stored messages
 * after each save and after each message is marked read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Interfaces;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox.Model;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Serilog;

namespace Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox
{
    /// <summary>
    /// Downloads a page of the patient's message box from mLife and merges it into the messages
    /// kept on the phone; the unread count follows what is kept.
    /// </summary>
    public class MLifeInboxService : IMLifeInboxService
    {
        private readonly IMLifeInboxRepository _repository;
        private readonly INetworkService _networkService;
        private readonly ILogger _logger = Log.ForContext("SourceContext", nameof(MLifeInboxService));

        public MLifeInboxService(IRepository repository, INetworkService networkService)
        {
            // The given repository is wrapped in the mLife-specific repository.
            _repository = new MLifeInboxRepository(repository);
            _networkService = networkService ?? throw new ArgumentNullException(nameof(networkService));
            // The count starts from the messages already stored. As a BehaviorSubject, it hands
            // its latest value to every new subscriber.
            UnreadMessageCount = new BehaviorSubject<int>(CountUnread());
        }

        public BehaviorSubject<int> UnreadMessageCount { get; }

        /// <summary>
        /// Read from the messages kept on the phone; no network call is made.
        /// </summary>
        public MLifeMessage GetMessageDetails(Guid messageId, CareLinkIdentity careLinkIdentity, UserAccountState userAccountState)
        {
            return _repository.GetMessage(messageId);
        }

        public IEnumerable<MLifeMessage> GetMLifeMessages()
        {
            return _repository.GetAllMessages();
        }

        public async Task GetMLifeMessagesFromCloud(CareLinkIdentity careLinkIdentity, string language, MLifeQueryModel queryModel, string messageBoxId, string tenantId, CancellationToken token)
        {
            // Without a message box there is no request, and the stored messages and the count
            // stay unchanged.
            if (string.IsNullOrEmpty(messageBoxId))
            {
                _logger.Warning("The patient has no message box, no mLife messages are fetched");
                return;
            }

            var info = new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty, careLinkIdentity.AccessToken, (int)ProviderAccessType.System, tenantId, true);
            // The box id and the tenant are escaped, and a null tenant becomes an empty string.
            // For example, box "b1", tenant "t1", page 2 and size 20 give
            // "messageboxes/b1/messages?tenantId=t1&language=…&pageNumber=2&pageSize=20".
            var path = $"messageboxes/{Uri.EscapeDataString(messageBoxId)}/messages?tenantId={Uri.EscapeDataString(tenantId ?? string.Empty)}&language={language}&pageNumber={queryModel.PageNumber}&pageSize={queryModel.PageSize}";
            var response = await _networkService.ExecuteRequest(info, HttpMethod.Get, careLinkIdentity.MLifeBaseUrl, path, null, token);
            // Any status other than OK leaves the stored messages and the count as they were.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                _logger.Warning("Fetching mLife messages failed with {StatusCode}", response.StatusCode);
                return;
            }

            // A body that deserialises to null saves an empty list. How saved messages merge with
            // stored ones is up to the repository.
            _repository.SaveMessages(JsonConvert.DeserializeObject<List<MLifeMessage>>(response.ResponseContent) ?? new List<MLifeMessage>());
            UnreadMessageCount.OnNext(CountUnread());
        }

        public void UpdateMessageStatusToRead(Guid messageId)
        {
            _repository.UpdateMessageStatusToRead(messageId);
            UnreadMessageCount.OnNext(CountUnread());
        }

        private int CountUnread()
        {
            // Every message whose status is anything other than Read counts as unread.
            return _repository.GetAllMessages().Count(message => message.Status != MessageStatus.Read);
        }
    }
}
