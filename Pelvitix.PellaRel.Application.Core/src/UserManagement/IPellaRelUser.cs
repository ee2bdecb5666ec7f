using System.Reactive.Subjects;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.UserManagement.Model;

namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// The patient using the app: the saved sign-in, the account state, and the account being set up.
    /// </summary>
    public interface IPellaRelUser
    {
        UserAccountState UserAccountState { get; }

        /// <summary>
        /// The sign-up data gathered while the patient sets up the account.
        /// </summary>
        AccountSetupRequest AccountSetupRequest { get; }

        ClinicLocations ClinicLocation { get; }

        bool HasUserLoggedIn();

        /// <summary>
        /// The saved cartridge of the signed-in patient, or null when nobody is signed in.
        /// </summary>
        CareLinkCartridge CheckAndNotifyIfUserHasAnySavedCartridge();

        NavigationAction DetermineNavigationAction(UserAccountState userAccountState, bool isLaunchNotResume);

        Task<DeviceCommunicationStatusCheckResult> PerformDeviceCommunicationStatusCheck(bool isLaunchNotResume);

        /// <summary>
        /// Asks the patient gateway how the monitor of the patient of this identity is
        /// communicating, and keeps whether the patient confirmed the account's address; an answer
        /// that changes the symptom marking status is published on UserAccountStateChangeUpdates.
        /// </summary>
        Task<DeviceCommunicationStatusCheckResult> PerformDeviceCommunicationStatusCheck(CareLinkIdentity identity);

        /// <summary>
        /// Changes of the account state.
        /// </summary>
        Subject<UserAccountStateChangeEvent> UserAccountStateChangeUpdates { get; }

        /// <summary>
        /// Repeats the device communication status check while the app runs, until stopped.
        /// </summary>
        void StartDeviceCommunicationStatusCheckTimer(CareLinkIdentity identity);

        void StopDeviceCommunicationStatusCheckTimer();

        void StartAccountCreation();

        /// <summary>
        /// Signs the patient in; on success the patient's cartridge is saved and the account state
        /// updated.
        /// </summary>
        Task<SignInResult> SignUserIn(SignInRequest request);

        /// <summary>
        /// Tries the sign-in again a little later and publishes its result on
        /// SignInRetryAttemptUpdate: null when the phone has no network.
        /// </summary>
        void ReAttemptSignIn(SignInRequest request);

        Subject<SignInResult> SignInRetryAttemptUpdate { get; }

        /// <summary>
        /// Creates the account of AccountSetupRequest; on success the patient is signed in as by
        /// SignUserIn.
        /// </summary>
        Task<SignInResult> CreateAccount();

        /// <summary>
        /// Sends the signed-in patient the mail that confirms the account's address again.
        /// </summary>
        Task<BasicApiResult> ResendConfirmationEmail();

        void UpdateClinicLocation(ClinicLocations clinicLocation);

        string GetMlifeBaseUrlForCurrentRegion(ClinicLocations clinicLocation);

        string GetDeviceGatewaysUrlByRegion(ClinicLocations clinicLocation);

        string GetDeviceSerialNumber();

        string GetUserName();
    }

    /// <summary>
    /// The answer of the device communication status check, with where the app should go.
    /// </summary>
    public class DeviceCommunicationStatusCheckResult
    {
        public BasicApiResult ApiCallResult { get; set; }

        public DeviceCommunicationStatus DeviceCommunicationStatus { get; set; }

        public NavigationAction NavigationAction { get; set; }
    }

    /// <summary>
    /// The account being set up: the device serial number in its entry parts and the clinic region.
    /// </summary>
    public class AccountSetupRequest
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string[] DSNTextArray { get; set; }

        public string DeviceSerialNumber { get; set; }

        public ClinicLocations ClinicLocation { get; set; }
    }
}
