/*
 * Acts as one link in a chain of loading evaluators and decides whether a saved login lets startup
 * continue. When a saved cartridge exists, it refreshes feature configuration for the cartridge's
 * device type and starts services if they are needed. On the splash path it also fills in a
 * missing registration id, then logs device details and hands the result to the successor. Without
 * a cartridge it stops the chain and returns the result, turning a launch-time Welcome into
 * LoggedOut.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Domain.UserManagement.UserManagementConstants;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;


namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    public class HasUserLoggedInEvaluator : Evaluator
    {
        protected override ILogger Logger => Log.Logger.ForContext(nameof(HasUserLoggedInEvaluator), string.Empty, false);

        /// <summary>
        /// Later evaluators run only when a saved cartridge is found, because the no-cartridge path
        /// returns without calling the successor.
        /// </summary>
        public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            Logger.Information("Start :: HasUserLoggedInEvaluator");
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'CareLinkCartridge' is unsupported on: 'windows'
            // A null cartridge is the only sign that no saved login exists, and every step in the
            // following block depends on a non-null value.
            CareLinkCartridge careLinkCartridge = v_PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge();
#pragma warning restore CA1416 // This call site is reachable on all platforms. 'CareLinkCartridge' is unsupported on: 'windows'

            if (careLinkCartridge != null)
            {
                // The configuration result is discarded, but the call is awaited, so the lookup
                // for this device type finishes before services start or the result is changed;
                // the three other parameters are passed empty.
                _ = await ApplicationContainer.Resolve<IFeatureConfigurationService>().GetCurrentConfigurationAndNotifyIfThereIsUpdate(new FlexConfigurationParameters(careLinkCartridge.DeviceType, string.Empty, string.Empty, string.Empty));
                evaluationResult.CareLinkCartridge = careLinkCartridge;

#pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessagesViewModel' is unsupported on: 'windows'
                // Services start on every fresh launch, and on resume only when database services
                // are not initialized yet; for example, isLaunchNotResume false with
                // IsDBServicesInitialized false still starts them.
                if (isLaunchNotResume || !ViewModelLocator.IsDBServicesInitialized)
                {
                    TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
                    ViewModelLocator.ResolveServices(tcs);
                    // Reading Result blocks this thread until ResolveServices sets the completion
                    // source, and a false result only skips the success log without stopping the
                    // flow.
                    if (tcs.Task.Result)
                        Logger.Information("Worker and Syncer Started successfully");
                }

                if (evaluationResult.NavigationAction == NavigationAction.SplashScreen)
                {
                    // An existing registration id is never overwritten: only an empty one is
                    // filled from the cartridge, and only on the splash path.
                    if (v_PellaRelUser.UserAccountState.MobileAppRegistrationId == Guid.Empty)
                        await v_PellaRelUser.UserAccountState.UpdateMobileAppRegistrationId(careLinkCartridge.MobileAppRegistrationId);
                }

#pragma warning restore CA1416
                Logger.Information("CheckAndNotifyIfUserHasAnySavedCartridge successfull and nav to next evaluator");
                LogPatientAndDeviceInfo();
                return await successor.EvaluateStatus(evaluationResult, isLaunchNotResume);
            }

            Logger.Information("CheckAndNotifyIfUserHasAnySavedCartridge failed and requesting Login-Screen");

            // On a fresh launch a pending Welcome becomes LoggedOut, while on resume or for any
            // other action the result comes back unchanged.
            if (evaluationResult.NavigationAction == NavigationAction.Welcome && isLaunchNotResume)
            {
                evaluationResult.NavigationAction = NavigationAction.LoggedOut;
            }


            return evaluationResult;
        }

        /// <summary>
        /// Writes a single login line, only on Android and only when the remain-logged-in flag is
        /// stored; bool.Parse throws if the stored text is not true or false.
        /// </summary>
        private void LogPatientAndDeviceInfo()
        {
            var _crossPlatformService = ApplicationContainer.Resolve<ICrossPlatformService>();
            if (_crossPlatformService.GetDevicePlatformInfo() == DevicePlatformInfo.Android)
            {
                var isRemainloggedInUser = ApplicationContainer.Resolve<IKeyValueStorage>().GetSecureValue<string>(Constants.IsRemainloggedInUser);
                if (!string.IsNullOrEmpty(isRemainloggedInUser))
                {
                    var isAutoLogin = bool.Parse(isRemainloggedInUser);
                    // Example: a stored "True" logs AutoLogin followed by app version, OS version,
                    // device serial and user name.
                    Logger.Information($"{(isAutoLogin ? "AutoLogin" : "Login")} PellaRel_{_crossPlatformService.GetApplicationVersion()}, {_crossPlatformService.GetOperatingSystemVersionString()}, {v_PellaRelUser.GetDeviceSerialNumber()}, {v_PellaRelUser.GetUserName()}");
                }
            }
        }
    }
}
