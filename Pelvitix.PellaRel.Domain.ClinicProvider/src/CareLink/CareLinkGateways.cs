/*
 * Wraps the patient gateway's HTTP resources as typed calls. Each call goes through one of two
 * helpers. SendAsync signs the call with the identity's access token, places the resource under
 * the patient's path, and flags a logout when the token is refused. AnonymousAsync sends the call
 * without a token. Both read the base URL from the current environment configuration on every call
 * and turn the raw response into an ApiResult. Sign-in and sign-up also pass through SignInAnswer,
 * which folds the call's status into the returned account object.
 */
using System;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.ClinicProvider.Core.Common;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Network;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink
{
    /// <summary>
    /// The patient gateway over the network service: each call goes to the patient's resources
    /// with the patient's token.
    /// </summary>
    public class CareLinkGateways : ProviderBase, ICareLinkGateways
    {
        /// <summary>
        /// The network service is handed to the base class, which exposes it to the helpers as
        /// _networkService.
        /// </summary>
        public CareLinkGateways(INetworkService networkService) : base(networkService)
        {
        }

        /// <summary>
        /// Observable.FromAsync starts nothing until something subscribes, and each subscription
        /// sends the request again.
        /// </summary>
        public IObservable<ApiResult<HeartRateResponse>> GetHeartRateData(CareLinkIdentity identity, string startDate, string endDate)
        {
            return Observable.FromAsync(() => GetAsync<HeartRateResponse>(identity, $"heartrate?startDate={startDate}&endDate={endDate}"));
        }

        public IObservable<ApiResult<LinqIIActiveMovementResponse>> GetLinqIIActivityData(CareLinkIdentity identity, string startDate, string endDate)
        {
            return Observable.FromAsync(() => GetAsync<LinqIIActiveMovementResponse>(identity, $"activity?startDate={startDate}&endDate={endDate}"));
        }

        /// <summary>
        /// The identity is cast to CareLinkIdentity, so passing any other ProviderIdentity throws
        /// InvalidCastException.
        /// </summary>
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

        /// <summary>
        /// Needs no session: the platform name is inserted into the path and no token is sent.
        /// </summary>
        public Task<ApiResult<AppVersionRequirements>> GetAppVersionRequirements(string platform)
        {
            return AnonymousAsync<AppVersionRequirements>(HttpMethod.Get, $"versions/{platform}", null);
        }

        /// <summary>
        /// Signs the patient in with the patient gateway; the answer carries the patient's account.
        /// </summary>
        public Task<SignInResult> SignIn(SignInRequest request)
        {
            return SignInAnswer("patients/signin", request);
        }

        /// <summary>
        /// Creates the patient's account; the answer is the one of a sign-in.
        /// </summary>
        public Task<SignInResult> SignUp(AccountSetupRequest request)
        {
            return SignInAnswer("patients/signup", request);
        }

        public async Task<BasicApiResult> RequestPasswordReset(string email)
        {
            // Anonymous: the body carries only the email, and no token is needed.
            return await AnonymousAsync<BasicApiResult>(HttpMethod.Post, "patients/passwordreset", new { Email = email });
        }

        public async Task<BasicApiResult> ResendConfirmationEmail(CareLinkIdentity identity)
        {
            // Signed calls without a body pass null to the network service.
            return await SendAsync<BasicApiResult>(identity, HttpMethod.Post, "confirmationemail", null);
        }

        public Task<ApiResult<UserProfile>> GetProfile(CareLinkIdentity identity)
        {
            return GetAsync<UserProfile>(identity, "profile");
        }

        public async Task<BasicApiResult> EditUserProfile(CareLinkIdentity identity, EditProfileRequest request)
        {
            return await SendAsync<BasicApiResult>(identity, HttpMethod.Put, "profile", request);
        }

        public Task<ApiResult<UserMessageSettings>> GetMessagePreferences(CareLinkIdentity identity)
        {
            return GetAsync<UserMessageSettings>(identity, "messagepreferences");
        }

        public Task<ApiResult<BasicApiResult>> EditMessagePreferences(CareLinkIdentity identity, MessagePreferences preferences)
        {
            return SendAsync<BasicApiResult>(identity, HttpMethod.Put, "messagepreferences", preferences);
        }

        public async Task<BasicApiResult> RequestSmsVerification(CareLinkIdentity identity)
        {
            return await SendAsync<BasicApiResult>(identity, HttpMethod.Post, "smsverification", null);
        }

        public async Task<BasicApiResult> DeleteAccountResponse(CareLinkIdentity identity)
        {
            return await SendAsync<BasicApiResult>(identity, HttpMethod.Delete, "account", null);
        }

        public async Task<BasicApiResult> SetPrimaryApplication(CareLinkIdentity identity)
        {
            return await SendAsync<BasicApiResult>(identity, HttpMethod.Put, "primaryapplication", null);
        }

        public Task<ApiResult<PatientSymptomsQuestionnaire>> GetSymptomQuestionnaire(CareLinkIdentity identity, string language)
        {
            // The language is escaped, so a value such as "pt BR" reaches the query as "pt%20BR".
            return GetAsync<PatientSymptomsQuestionnaire>(identity, $"symptomquestionnaire?language={Uri.EscapeDataString(language)}");
        }

        public async Task<BasicApiResult> SendTransmission(CareLinkIdentity identity, byte[] uplink)
        {
            // The uplink bytes are sent in an object with a single Uplink property.
            return await SendAsync<BasicApiResult>(identity, HttpMethod.Post, "transmissions", new { Uplink = uplink });
        }

        /// <summary>
        /// Builds the account result for an anonymous sign-in or sign-up call. If the response
        /// carried no body, an empty SignInResult is used, so callers always get an object that
        /// holds the status. The status, HTTP code, error fields and AvailableIn are copied from
        /// the call's result. LogoutOccured is never set here, because only SendAsync sets it.
        /// </summary>
        private async Task<SignInResult> SignInAnswer(string resource, object request)
        {
            var answer = await AnonymousAsync<SignInResult>(HttpMethod.Post, resource, request);
            var result = answer.ResultData ?? new SignInResult();
            // An anonymous call has no token that could expire: its 401 is a refused sign-in.
            result.Status = answer.Status == ApiCallStatus.TokenExpiredException ? ApiCallStatus.MeaningfulError : answer.Status;
            result.HttpStatusCode = answer.HttpStatusCode;
            result.ErrorCode = answer.ErrorCode;
            result.ErrorMessage = answer.ErrorMessage;
            result.AvailableIn = answer.AvailableIn;
            return result;
        }

        /// <summary>
        /// A call that no session signs: the app's version requirements, sign-in, sign-up and password reset.
        /// </summary>
        private async Task<ApiResult<T>> AnonymousAsync<T>(HttpMethod method, string resource, object body)
        {
            // Every anonymous call gets a fresh request Guid and no token. Because the base URL is
            // read on each call, a change of environment applies to the next call.
            var response = await _networkService.ExecuteAnonymousRequest(new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty), method, PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl, resource, body);
            return ApiResult<T>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);
        }

        /// <summary>
        /// A GET without a body, through the signed path.
        /// </summary>
        private Task<ApiResult<T>> GetAsync<T>(CareLinkIdentity identity, string resource)
        {
            return SendAsync<T>(identity, HttpMethod.Get, resource, null);
        }

        /// <summary>
        /// A call on the patient's resources. The gateway refuses the token of a session that it
        /// ended, and says why: the patient is then signed out.
        /// </summary>
        private async Task<ApiResult<T>> SendAsync<T>(CareLinkIdentity identity, HttpMethod method, string resource, object body)
        {
            // The access info carries the identity's token and the system access type, with no
            // tenant.
            var info = new ProviderAccessInfo(Guid.NewGuid(), Guid.Empty, identity.AccessToken, (int)ProviderAccessType.System, null, true);
            // The patient id is escaped and prefixed to the resource. For example, PatientId "p 1"
            // with resource "profile" gives "patients/p%201/profile", and a resource's query
            // string follows unchanged.
            var response = await _networkService.ExecuteRequest(info, method, PellaRelEnvironmentConfig.Current.PatientGatewayBaseUrl, $"patients/{Uri.EscapeDataString(identity.PatientId)}/{resource}", body);
            var result = ApiResult<T>.GetResultContent(response.StatusCode, response.HttpStatusReason, response.ResponseContent, null);
            // Set on every signed result, so the flag is true only for a TokenExpiredException
            // status.
            result.LogoutOccured = result.Status == ApiCallStatus.TokenExpiredException;
            return result;
        }
    }
}
