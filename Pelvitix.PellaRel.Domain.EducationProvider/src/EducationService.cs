namespace Pelvitix.PellaRel.Domain.EducationProvider.Education
{
    using System;
    using System.Net.Http;
    using Pelvitix.PellaRel.Infrastructure.Network;
    using Pelvitix.PellaRel.Domain.EducationProvider.Education.Interfaces;
    using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
    using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

    /// <summary>
    /// Service for Education Entries
    /// </summary>
    public class EducationService : IEducationService
    {
        private readonly INetworkService _networkService;

        /// <summary>
        /// Initializes a new instance of the EducationService class.
        /// </summary>
        public EducationService() : this(ApplicationContainer.Resolve<INetworkService>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EducationService"/> class.
        /// </summary>
        /// <param name="networkService">The network service to use for making HTTP requests to the server.</param>
        internal EducationService(INetworkService networkService)
        {
            // The public constructor resolves the service from the container; this check makes a
            // missing registration fail at construction rather than at the first request.
            _networkService = networkService ?? throw new ArgumentNullException(nameof(networkService));
        }
        
        /// <summary>
        /// Gets Education content with a given language
        /// </summary>
        /// <param name="language"> The language to request Education content for. </param>
        /// <returns> Education content. </returns>
        public IObservable<ApiRawResult> GetEducationContent(String language) {
            // A fresh pair of GUIDs is made for every call, so no access info is reused between
            // requests.
            var providerAccessInfo = new ProviderAccessInfo(Guid.NewGuid(), Guid.NewGuid());
            // EducationBlobStorageUrl is a format string whose {0} placeholder takes the language;
            // a language that is null or empty still formats without error.
            var contentUrl = string.Format(PellaRelEnvironmentConfig.Current.EducationBlobStorageUrl, language);

            return _networkService.ExecuteAnonymousRequestRx(
                providerAccessInfo,
                HttpMethod.Get,
                PellaRelEnvironmentConfig.Current.EducationBaseUrl,
                contentUrl,
                null,
                null,
                true);
        }
    }
}
