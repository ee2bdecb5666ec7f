using System;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Response;
using Pelvitix.PellaRel.Domain.UserManagement;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink
{
    /// <summary>
    /// The calls of the patient gateway. Dates are "yyyy-MM-dd".
    /// </summary>
    public interface ICareLinkGateways
    {
        IObservable<ApiResult<HeartRateResponse>> GetHeartRateData(CareLinkIdentity identity, string startDate, string endDate);

        IObservable<ApiResult<LinqIIActiveMovementResponse>> GetLinqIIActivityData(CareLinkIdentity identity, string startDate, string endDate);

        /// <summary>
        /// The patient's activity of the most recent day, week and month.
        /// </summary>
        Task<ApiResult<ActivityDataResponse>> GetActivityData(ProviderIdentity identity);

        IObservable<ApiResult<TransmissionsLogResponse>> GetTransmissionsLog(CareLinkIdentity identity, string startDate, string endDate);

        Task<ApiResult<Transmissions>> GetTransmissions(CareLinkIdentity identity);

        Task<ApiResult<DeviceCommunicationStatus>> GetDeviceCommunicationStatus(CareLinkIdentity identity);

        /// <summary>
        /// What the service accepts on a platform ("Android" or "iOS"); needs no identity.
        /// </summary>
        Task<ApiResult<AppVersionRequirements>> GetAppVersionRequirements(string platform);

        Task<SignInResult> SignIn(SignInRequest request);

        /// <summary>
        /// Creates the account that the patient set up; on success the patient is signed in.
        /// </summary>
        Task<SignInResult> SignUp(AccountSetupRequest request);

        /// <summary>
        /// Asks for a mail with a link to reset the password of the account of this address.
        /// </summary>
        Task<BasicApiResult> RequestPasswordReset(string email);

        Task<BasicApiResult> ResendConfirmationEmail(CareLinkIdentity identity);

        Task<ApiResult<UserProfile>> GetProfile(CareLinkIdentity identity);

        Task<BasicApiResult> EditUserProfile(CareLinkIdentity identity, EditProfileRequest request);

        Task<ApiResult<UserMessageSettings>> GetMessagePreferences(CareLinkIdentity identity);

        Task<ApiResult<BasicApiResult>> EditMessagePreferences(CareLinkIdentity identity, MessagePreferences preferences);

        /// <summary>
        /// Asks for a text to the patient's mobile phone that verifies the phone.
        /// </summary>
        Task<BasicApiResult> RequestSmsVerification(CareLinkIdentity identity);

        /// <summary>
        /// Deletes the patient's account.
        /// </summary>
        Task<BasicApiResult> DeleteAccountResponse(CareLinkIdentity identity);

        /// <summary>
        /// Makes the phone of this session the patient's phone for symptom marking.
        /// </summary>
        Task<BasicApiResult> SetPrimaryApplication(CareLinkIdentity identity);

        Task<ApiResult<PatientSymptomsQuestionnaire>> GetSymptomQuestionnaire(CareLinkIdentity identity, string language);

        /// <summary>
        /// Sends what the monitor's uplink brought.
        /// </summary>
        Task<BasicApiResult> SendTransmission(CareLinkIdentity identity, byte[] uplink);
    }
}
