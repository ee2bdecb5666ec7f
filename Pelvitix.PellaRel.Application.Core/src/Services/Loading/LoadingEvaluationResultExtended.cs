/*
 * Wraps a loading evaluation result together with messages and a notification card type for
 * display. The constructor copies the source result's properties onto this new object. Later
 * changes to this object's status and flag values do not reach the source. Reference values such
 * as the notification, cartridge and navigation stack list are shared with it. The messages and
 * card type are fixed at construction.
 */
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading
{
    public class LoadingEvaluationResultExtended : LoadingEvaluationResult
    {
        private readonly List<Message> _messages;
        private readonly MessageType _notificationCardType;

        public List<Message> Messages => _messages;

        public MessageType NotificationCardType => _notificationCardType;

        public LoadingEvaluationResultExtended(LoadingEvaluationResult? loadingEvaluationResult, MessageType notificationCardType, List<Message>? messages)
        {
            // A null message list becomes an empty list, so Messages is never null.
            _messages = messages ?? new List<Message>();
            _notificationCardType = notificationCardType;

            // With no source result, all base properties keep their default values.
            if (loadingEvaluationResult != null)
            {
                LoadingEvaluationStatus = loadingEvaluationResult.LoadingEvaluationStatus;
                AppNotification = loadingEvaluationResult.AppNotification;
                ApiCallResult = loadingEvaluationResult.ApiCallResult;
                DeviceChangeOutOccured = loadingEvaluationResult.DeviceChangeOutOccured;
                NavigationAction = loadingEvaluationResult.NavigationAction;
                CareLinkCartridge = loadingEvaluationResult.CareLinkCartridge;
                DeviceCommunicationStatus = loadingEvaluationResult.DeviceCommunicationStatus;
                IsLaunchNotResume = loadingEvaluationResult.IsLaunchNotResume;
                LastNavigationStack = loadingEvaluationResult.LastNavigationStack;
                IsPDSUnenrolled = loadingEvaluationResult.IsPDSUnenrolled;
            }
        }
    }
}
