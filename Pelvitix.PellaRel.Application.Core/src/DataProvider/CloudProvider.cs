/*
 * Declares where the feature configuration comes from and implements it as one GET request whose
 * path carries the patient's device type. The raw result, including any failure, goes straight
 * back to the caller.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider
{
    /// <summary>
    /// Gives the feature configuration document.
    /// </summary>
    public interface IConfigurationDataProvider
    {
        Task<ApiRawResult> GetFeatureConfigurationAsync(FlexConfigurationParameters parameters, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Downloads the feature configuration for the patient's device type from the cloud.
    /// </summary>
    public class CloudProvider : IConfigurationDataProvider
    {
        public Task<ApiRawResult> GetFeatureConfigurationAsync(FlexConfigurationParameters parameters, CancellationToken cancellationToken)
        {
            // Each call creates two fresh Guids, so no two configuration requests share access
            // info values.
            var info = new ProviderAccessInfo(Guid.NewGuid(), Guid.NewGuid());
            // The base URL and the path are joined with one slash, so a base ending in a slash
            // plus DeviceType D gives base + "featureconfiguration/D". A bearer header is added
            // only when this access info has a non-empty token.
            return ApplicationContainer.Resolve<INetworkService>().ExecuteRequest(info, HttpMethod.Get, PellaRelEnvironmentConfig.Current.ConfigurationBaseUrl, $"featureconfiguration/{parameters.DeviceType}", null, cancellationToken);
        }
    }
}
