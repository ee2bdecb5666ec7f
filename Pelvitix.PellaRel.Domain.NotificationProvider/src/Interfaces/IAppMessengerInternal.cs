/*
 * Declares one internal entry point through which a raw cloud response string is handed to the
 * messenger.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces
{
    using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;

    internal interface IAppMessengerInternal
    {
        void ReceivedResponseFromCloudAsync(string response);
    }
}
