/*
 * Fetches the allowed-device list with an anonymous GET request to two URLs read from the current
 * environment configuration. The network service's status code, reason and body are then handed to
 * ApiResult, which builds the typed result. The base class keeps the network service, and both
 * methods reach it as _networkService.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.Constants;
using Pelvitix.PellaRel.Domain.ClinicProvider.Core.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia.Response;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Network;


namespace Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia
{
    public class TormeVias : ProviderBase, ITormeVia
    {
        public TormeVias(INetworkService networkService) : base(networkService)
        {
            // The base constructor has already run by this point, so a null service still fails
            // here, at construction rather than at the first request.
            if (networkService == null)
            {
                throw new InvalidOperationException(ApiErrorMessage.NetworkServiceNullErrorMessage);
            }
        }

        public async Task<ApiResult<AllowedListDeviceHelper>> GetAllowedListedDevices()
        {
            var providerAccessInfo = new ProviderAccessInfo(null, 1, ApiIdentifier.GetAllowedListDevices, true);


            // Both URLs are read on every call, so each request follows whichever environment
            // configuration is current at that moment.
            var allowedListBaseUrl = PellaRelEnvironmentConfig.Current.AllowedListBaseUrl;
            var allowedListStorageUrl = PellaRelEnvironmentConfig.Current.AllowedListStorageUrl;
            var response = await _networkService.ExecuteAnonymousRequest(
                providerAccessInfo,
                HttpMethod.Get,
                allowedListBaseUrl,
                allowedListStorageUrl);
            // Turning the body into an AllowedListDeviceHelper and handling non-success statuses
            // both happen inside GetResultContent.
            return ApiResult<AllowedListDeviceHelper>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);


        }

        /// <summary>
        /// Builds the same access info, sends the same request and maps the result the same way as
        /// the parameterless overload.
        /// </summary>
        public async Task<ApiResult<AllowedListDeviceHelper>> GetAllowedListedDevices(int myOrgId)
        {
            var providerAccessInfo = new ProviderAccessInfo(null, 1, ApiIdentifier.GetAllowedListDevices, true);


            var allowedListBaseUrl = PellaRelEnvironmentConfig.Current.AllowedListBaseUrl;
            var allowedListStorageUrl = PellaRelEnvironmentConfig.Current.AllowedListStorageUrl;
            var response = await _networkService.ExecuteAnonymousRequest(
                providerAccessInfo,
                HttpMethod.Get,
                allowedListBaseUrl,
                allowedListStorageUrl);
            return ApiResult<AllowedListDeviceHelper>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);


        }
    }
}
