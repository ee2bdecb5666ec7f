/*
 * Holds the patient's session, counted as signed in whenever a cartridge is saved, and calls the
 * CareLink gateways for sign-in, sign-up, the confirmation email and the device communication
 * status. A successful sign-in or sign-up saves the cartridge and updates the account state. The
 * status check refreshes the confirmation flag and symptom marking, publishes marking changes, and
 * picks the next navigation action from the updated state. A timer repeats that check. A retry
 * path signs in again after a pause and publishes the result through a subject.
 */
using System;
using System.Net;
using System.Threading;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// The patient using the app. A patient is signed in while a CareLink cartridge is saved.
    /// </summary>
    public class PellaRelUser : IPellaRelUser
    {
        /// <summary>
        /// Used as both the first delay and the period, so the first timed check comes 15 minutes
        /// after the start.
        /// </summary>
        private static readonly TimeSpan DeviceCommunicationStatusCheckInterval = TimeSpan.FromMinutes(15);
        private Timer _deviceCommunicationStatusCheckTimer;

        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(PellaRelUser));

        /// <summary>
        /// Resolved from the container on every access, never kept.
        /// </summary>
        public UserAccountState UserAccountState => ApplicationContainer.Resolve<UserAccountState>();

        public AccountSetupRequest AccountSetupRequest { get; private set; } = new AccountSetupRequest();

        public ClinicLocations ClinicLocation => UserAccountState.ClinicLocation;

        public bool HasUserLoggedIn()
        {
            // Reads the repository on every call.
            return CheckAndNotifyIfUserHasAnySavedCartridge() != null;
        }

        public CareLinkCartridge CheckAndNotifyIfUserHasAnySavedCartridge()
        {
            return CartridgeRepository.GetCarelinkCartridgeFromRepository();
        }

        /// <summary>
        /// A patient who is not signed in goes to sign-up or sign-in; a signed-in patient whose
        /// address is not confirmed checks the mail, one whom the clinic has not enrolled waits for
        /// it, and the others go on from the splash screen to the main screen.
        /// </summary>
        public NavigationAction DetermineNavigationAction(UserAccountState userAccountState, bool isLaunchNotResume)
        {
            // The order matters: confirmation is asked only of a signed-in patient, and enrollment
            // only once the address is confirmed.
            if (!HasUserLoggedIn())
            {
                return NavigationAction.LoggedOut;
            }

            if (!userAccountState.IsUserAccountNameConfirmed)
            {
                return NavigationAction.CheckMyEmail;
            }

            return userAccountState.IsPatientEnrolled ? NavigationAction.SplashScreen : NavigationAction.PendingSignUp;
        }

        /// <summary>
        /// Asks the patient gateway how the signed-in patient's monitor is communicating. Without a
        /// signed-in patient there is nothing to ask and the check passes.
        /// </summary>
        public async Task<DeviceCommunicationStatusCheckResult> PerformDeviceCommunicationStatusCheck(bool isLaunchNotResume)
        {
            var cartridge = CheckAndNotifyIfUserHasAnySavedCartridge();
            // With no cartridge, a success with OK is made up locally. Its navigation action comes
            // out as LoggedOut.
            if (cartridge == null)
            {
                return new DeviceCommunicationStatusCheckResult
                {
                    ApiCallResult = new BasicApiResult { Status = ApiCallStatus.Success, HttpStatusCode = HttpStatusCode.OK },
                    NavigationAction = DetermineNavigationAction(UserAccountState, isLaunchNotResume),
                };
            }

            return await PerformDeviceCommunicationStatusCheck(cartridge.CareLinkIdentity);
        }

        public async Task<DeviceCommunicationStatusCheckResult> PerformDeviceCommunicationStatusCheck(CareLinkIdentity identity)
        {
            var result = await ApplicationContainer.Resolve<ICareLinkGateways>().GetDeviceCommunicationStatus(identity);
            Logger.Information("Device communication status check answered {Status}", result.Status);
            if (result.ResultData != null)
            {
                // The confirmation flag is updated whenever data comes back, even when the status
                // is not Success.
                await UserAccountState.UpdateIsUserAccountNameConfirmed(result.ResultData.IsUserAccountNameConfirmed);
            }

            // Only a successful answer whose marking differs from the stored one updates it, so
            // subscribers hear only of real changes.
            if (result.Status == ApiCallStatus.Success && result.ResultData.SymptomMarking != UserAccountState.SymptomMarking)
            {
                await UserAccountState.UpdateSymptomMarking(result.ResultData.SymptomMarking);
                UserAccountStateChangeUpdates.OnNext(new UserAccountStateChangeEvent { SymptomMarking = result.ResultData.SymptomMarking });
            }

            return new DeviceCommunicationStatusCheckResult
            {
                ApiCallResult = result,
                DeviceCommunicationStatus = result.ResultData,
                NavigationAction = DetermineNavigationAction(UserAccountState, true),
            };
        }

        /// <summary>
        /// Rx subjects call their subscribers on the thread that calls OnNext, which here may be a
        /// timer or pool thread.
        /// </summary>
        public Subject<UserAccountStateChangeEvent> UserAccountStateChangeUpdates { get; } = new Subject<UserAccountStateChangeEvent>();

        public void StartDeviceCommunicationStatusCheckTimer(CareLinkIdentity identity)
        {
            // Stopping first keeps at most one timer running.
            StopDeviceCommunicationStatusCheckTimer();
            // Each tick starts a check without waiting for it, on a timer thread.
            _deviceCommunicationStatusCheckTimer = new Timer(_ => _ = PerformDeviceCommunicationStatusCheck(identity), null, DeviceCommunicationStatusCheckInterval, DeviceCommunicationStatusCheckInterval);
        }

        public void StopDeviceCommunicationStatusCheckTimer()
        {
            _deviceCommunicationStatusCheckTimer?.Dispose();
            _deviceCommunicationStatusCheckTimer = null;
        }

        public Subject<SignInResult> SignInRetryAttemptUpdate { get; } = new Subject<SignInResult>();

        public async Task<SignInResult> SignUserIn(SignInRequest request)
        {
            var result = await ApplicationContainer.Resolve<ICareLinkGateways>().SignIn(request);
            Logger.Information("Sign-in answered {Status}", result.Status);
            // Only the request's user name reaches the saved cartridge.
            return await SaveSignIn(result, request.UserName);
        }

        public async Task<SignInResult> CreateAccount()
        {
            var result = await ApplicationContainer.Resolve<ICareLinkGateways>().SignUp(AccountSetupRequest);
            Logger.Information("Sign-up answered {Status} {ErrorCode}", result.Status, result.ErrorCode);
            if (result.Status == ApiCallStatus.Success)
            {
                // The profile is taken from the setup request, and only on success.
                await UserAccountState.UpdateUserProfile(new ProfileData { FirstName = AccountSetupRequest.FirstName, LastName = AccountSetupRequest.LastName, EmailAddress = AccountSetupRequest.UserName });
            }

            return await SaveSignIn(result, AccountSetupRequest.UserName);
        }

        public Task<BasicApiResult> ResendConfirmationEmail()
        {
            // With no cartridge, the identity passed on is null.
            return ApplicationContainer.Resolve<ICareLinkGateways>().ResendConfirmationEmail(CheckAndNotifyIfUserHasAnySavedCartridge()?.CareLinkIdentity);
        }

        /// <summary>
        /// A sign-in that passed saves the patient's cartridge and account state.
        /// </summary>
        private async Task<SignInResult> SaveSignIn(SignInResult result, string userName)
        {
            // A failed result comes back unchanged, and nothing is saved.
            if (result.Status != ApiCallStatus.Success)
            {
                return result;
            }

            // Replaces any earlier cartridge. The access token and patient id from the answer are
            // stored in its identity.
            CartridgeRepository.SaveCarelinkCartridgeToRepository(new CareLinkCartridge
            {
                DeviceType = result.DeviceType,
                DeviceCommunicationId = result.DeviceCommunicationId,
                MobileAppRegistrationId = result.MobileAppRegistrationId,
                DeviceSerialNumber = result.DeviceSerialNumber,
                UserName = userName,
                CareLinkIdentity = new CareLinkIdentity { PatientId = result.PatientId, AccessToken = result.AccessToken, MLifeBaseUrl = GetMlifeBaseUrlForCurrentRegion(ClinicLocation) },
            });
            await UserAccountState.UpdateIsPatientEnrolled(result.IsPatientEnrolled);
            await UserAccountState.UpdateIsUserAccountNameConfirmed(result.IsUserAccountNameConfirmed);
            await UserAccountState.UpdateMobileAppRegistrationId(result.MobileAppRegistrationId);
            // A default DateTime means it was never set, so only the first successful sign-in
            // records the time; later ones keep it.
            if (UserAccountState.UserFirstAuthenticatedTime == default)
            {
                // Recorded in local time.
                await UserAccountState.UpdateUserFirstAuthenticatedTime(DateTime.Now);
            }

            return result;
        }

        public void ReAttemptSignIn(SignInRequest request)
        {
            // Runs on the thread pool, and the caller does not wait for it.
            _ = Task.Run(async () =>
            {
                await Task.Delay(TimeSpan.FromSeconds(5));
                var hasNetwork = ApplicationContainer.Resolve<ICrossPlatformService>().GetNetworkAccessInfo() == NetworkAccess.Internet;
                // Subscribers get null when there is no internet, so they can tell the retry did
                // not call the gateway.
                SignInRetryAttemptUpdate.OnNext(hasNetwork ? await SignUserIn(request) : null);
            });
        }

        public void StartAccountCreation()
        {
            // A new request drops everything entered into the previous one.
            AccountSetupRequest = new AccountSetupRequest();
        }

        public void UpdateClinicLocation(ClinicLocations clinicLocation)
        {
            UserAccountState.UpdateClinicLocation(clinicLocation);
        }

        public string GetMlifeBaseUrlForCurrentRegion(ClinicLocations clinicLocation)
        {
            // The base URL is read from the current environment config.
            return PellaRelEnvironmentConfig.Current.MLifeBaseUrl;
        }

        public string GetDeviceGatewaysUrlByRegion(ClinicLocations clinicLocation)
        {
            return PellaRelEnvironmentConfig.Current.DeviceGatewayBaseUrl;
        }

        public string GetDeviceSerialNumber()
        {
            return CheckAndNotifyIfUserHasAnySavedCartridge()?.DeviceSerialNumber;
        }

        public string GetUserName()
        {
            return CheckAndNotifyIfUserHasAnySavedCartridge()?.UserName;
        }
    }
}
