using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using Serilog;
using System.Reactive.Subjects;

namespace Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory
{
    public class TransmissionHistoryPatientMessagingAdapter : IPatientMessageService
    {
        private readonly ITransmissionHistoryService _transmissionHistoryService;
        private readonly ILogger _logger = Log.Logger.ForContext("SourceContext", nameof(TransmissionHistoryPatientMessagingAdapter));
        public TransmissionHistoryPatientMessagingAdapter(ITransmissionHistoryService transmissionHistory)
        {
            _transmissionHistoryService = transmissionHistory ??
            throw new ArgumentException(nameof(ITransmissionHistoryService));
            // Never updated in this class; the live unread count is the service's
            // UnreadTransmissionCount.
            UnreadMessageCount = new BehaviorSubject<int>(0);
            MessageFilters = new MessageFilter();
        }

        public bool IsRTL { get; set; }

        public BehaviorSubject<int> UnreadMessageCount { get; }

        public MessageFilter MessageFilters { get; set; }

        /// <summary>
        /// Transmissions are not exposed as patient messages, so this always returns an empty list.
        /// </summary>
        public System.Collections.Generic.IEnumerable<PatientMessage> GetMessages()
        {
            return new List<PatientMessage>();
        }

        public async Task<PatientMessage> GetMessageDetail(string messageId, CareLinkIdentity careLinkIdentity, UserAccountState userAccountState)
        {
            return await Task.FromResult<PatientMessage>(null);
        }

        public async Task RefreshMessagesFromCloudAsync(CareLinkIdentity careLinkIdentity, TriggerEventSource triggerEventSource, DeviceType deviceType, UserAccountState userAccountState, CancellationToken token)
        {
            // LinkUp devices never fetch transmission history here.
            if (deviceType == DeviceType.LinkUp)
                return;
            // Other trigger sources do nothing, and only Navigation is limited to one fetch per 24
            // hours by the service.
            if (triggerEventSource == TriggerEventSource.AppMovedToForeground || triggerEventSource == TriggerEventSource.NavigateToMessageTile)
            {
                _logger.LogVTInfo("Application is either moved to foreground or navigated to Messages tile, fetching transmission history for messages.");
                // A failed fetch is logged and swallowed so that a messages refresh never fails
                // because of transmission history.
                try
                {
                    await _transmissionHistoryService.GetTransmissionHistoryFromCloud(careLinkIdentity, triggerEventSource);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Cannot get transmission history");
                }
            }
        }

        /// <summary>
        /// Read status goes through
        /// ITransmissionHistoryService.UpdateTransmissionMessageStatusToRead, keyed by date, not by
        /// message id.
        /// </summary>
        public void UpdateMessageAsRead(string messageId)
        {
            _logger.Debug("Update read status not supported");
        }
    }
}
