/*
 * Push notification handling: persist a received token, post it to the server, and record a
 * received flag and time.
 */
using System.Threading.Tasks;

namespace Pelvitix.PellaRel.Application.Core.Services.PushNotificationRegistration;

public interface IPushNotificationRegistrationHelper
{
    void UpdatePushNotificationReceivedFlag(bool isReceived);
    Task PostPushTokenToCarelink();
    void PersistPushToken(string token);
    void UpdatePushNotificationTime();
}
