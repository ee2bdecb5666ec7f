using System;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.ClinicProvider.Core.Common;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Infrastructure.Network;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink
{
    /// <summary>
    /// The patient gateway over the network service: each call goes to the patient's resources
    /// with the patient's token.
    /// </summary>
    public class CareLinkGateways : ProviderBase, ICareLinkGateways
    {
        public CareLinkGateways(INetworkService networkService) : base(networkService)
        {
        }

        public IObservable<ApiResult<HeartRateResponse>> GetHeartRateData(CareLinkIdentity identity, string startDate, string endDate)
        {
            return Observable.FromAsync(() => GetAsync<HeartRateResponse>(identity, $"heartrate?startDate={startDate}&endDate={endDate}"));
        }

        public IObservable<ApiResult<LinqIIActiveMovementResponse>> GetLinqIIActivityData(CareLinkIdentity identity, string startDate, string endDate)
        {
            return Observable.FromAsync(() => GetAsync<LinqIIActiveMovementResponse>(identity, $"activity?startDate={startDate}&endDate={endDate}"));
        }

        public Task<ApiResult<ActivityDataResponse>> GetActivityData(ProviderIdentity identity)
        {
            return GetAsync<ActivityDataResponse>((CareLinkIdentity)identity, "activity/mostrecent");
        }

        public IObservable<ApiResult<TransmissionsLogResponse>> GetTransmissionsLog(CareLinkIdentity identity, string startDate, string endDate)
        {
            return Observable.FromAsync(() => GetAsync<TransmissionsLogResponse>(identity, $"transmissionslog?startDate={startDate}&endDate={endDate}"));
        }

        public Task<ApiResult<Transmissions>> GetTransmissions(CareLinkIdentity identity)
        {
            return GetAsync<Transmissions>(identity, "transmissions");
        }

        public Task<ApiResult<DeviceCommunicationStatus>> GetDeviceCommunicationStatus(CareLinkIdentity identity)
        {
            return GetAsync<DeviceCommunicationStatus>(identity, "devicecommunicationstatus");
        }

        public async Task<ApiResult<AppVersionRequirements>> GetAppVersionRequirements(string platform)
        {
            var response = await _networkService.ExecuteAnonymousRequest(new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty), HttpMethod.Get, PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl, $"versions/{platform}");
            return ApiResult<AppVersionRequirements>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);
        }

        /// <summary>
        /// Signs the patient in with the patient gateway; the answer carries the patient's account.
        /// </summary>
        public async Task<SignInResult> SignIn(SignInRequest request)
        {
            var response = await _networkService.ExecuteAnonymousRequest(new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty), HttpMethod.Post, PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl, "patients/signin", request);
            var answer = ApiResult<SignInResult>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);
            var result = answer.ResultData ?? new SignInResult();
            result.Status = answer.Status;
            result.HttpStatusCode = answer.HttpStatusCode;
            result.ErrorCode = answer.ErrorCode;
            result.ErrorMessage = answer.ErrorMessage;
            result.AvailableIn = answer.AvailableIn;
            return result;
        }

        private async Task<ApiResult<T>> GetAsync<T>(CareLinkIdentity identity, string resource)
        {
            var info = new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty, identity.AccessToken, (int)ProviderAccessType.System, null, true);
            var response = await _networkService.ExecuteRequest(info, HttpMethod.Get, PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl, $"patients/{Uri.EscapeDataString(identity.PatientId)}/{resource}");
            return ApiResult<T>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);
        }
    }
}
