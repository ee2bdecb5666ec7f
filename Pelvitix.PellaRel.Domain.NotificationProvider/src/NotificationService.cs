/*
 * Requests the app notification JSON from the cloud as an anonymous GET through the network
 * service. It uses the notification base URL and blob storage URL from the current environment
 * config and returns the raw result as an observable.
 */
namespace Pelvitix.PellaRel.Domain.NotificationProvider.Messenger
{
    using System;
    using System.Net.Http;

    using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
    using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Interfaces;
    using Pelvitix.PellaRel.Infrastructure.Network;
    using Pelvitix.PellaRel.Infrastructure.Network.Utils;
    using Serilog;

    internal class NotificationService : INotificationService
    {
        private readonly INetworkService _networkService;

        /// <summary>
        /// The network service is required; null throws ArgumentNullException.
        /// </summary>
        public NotificationService(INetworkService networkService)
        {
            if (networkService == null)
            {
                throw new ArgumentNullException(nameof(networkService));
            }

            _networkService = networkService;
        }

        IObservable<ApiRawResult> INotificationService.GetNotificationsFromCloud(System.Threading.CancellationToken cancellationToken)
        {
            // A new ProviderAccessInfo with two fresh random GUIDs is built on every call. The
            // caller's cancellation token is passed through to the request.
            var info = new ProviderAccessInfo(Guid.NewGuid(), Guid.NewGuid(), null, 1, null, true);
            return _networkService.ExecuteAnonymousRequestRx(
                                        info,
                                        HttpMethod.Get,
                                        PellaRelEnvironmentConfig.Current.AppNotificationBaseUrl,
                                        PellaRelEnvironmentConfig.Current.AppNotificationBlobStorageUrl,
                                        cancellationToken,
                                        null,
                                        false);
        }
    }
}
