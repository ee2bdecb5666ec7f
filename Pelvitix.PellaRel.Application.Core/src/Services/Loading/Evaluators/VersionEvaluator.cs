/*
 * The gate of the loading chain. It checks the app version and the phone OS against the clinic
 * service's requirements, then checks the phone against the allowed-device list. Each failed check
 * sets a status on the result and returns without calling the successor, so later steps run only
 * when every check passes. The allowed-device check runs once per app version, and a passing
 * version is recorded on the user's account state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators
{
    /// <summary>
    /// Checks that the clinic service accepts this app version and phone OS version, and, once per
    /// app version, that the phone is on the allowed-device list. A failed check ends the chain.
    /// </summary>
    public class VersionEvaluator : Evaluator
    {
        protected override ILogger Logger => Log.Logger.ForContext(nameof(VersionEvaluator), string.Empty, false);

        public override async Task<LoadingEvaluationResult> EvaluateStatus(LoadingEvaluationResult evaluationResult, bool isLaunchNotResume)
        {
            var appVersion = v_CrossPlatformService.GetAppVersionInfo();
            var platform = v_CrossPlatformService.GetMobilePlatform().ToString();
            var requirements = await ApplicationContainer.Resolve<ICareLinkGateways>().GetAppVersionRequirements(platform);
            if (requirements.Status != ApiCallStatus.Success)
            {
                Logger.Warning("Version requirements could not be read: {Status}", requirements.Status);
                // A failed read gives no verdict on the version: the status becomes passed with
                // error, and the failed call result is kept on the evaluation result.
                evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFarWithError;
                evaluationResult.ApiCallResult = requirements;
                return evaluationResult;
            }

            // Version compares numerically, part by part: app 2.9.0 against minimum 2.10.0 is too
            // low, even though 2.9.0 sorts higher as text.
            if (new Version(appVersion) < new Version(requirements.ResultData.MinimumAppVersion))
            {
                evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.AppVersionTooLow;
                return evaluationResult;
            }

            // Only an OS above the maximum fails; an OS equal to the maximum passes.
            if (v_CrossPlatformService.GetOperatingSystemVersion() > new Version(requirements.ResultData.MaximumOSVersion))
            {
                evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.PlatformOSVersionTooHigh;
                return evaluationResult;
            }

            // A differing stored version, including none, triggers the list check; after a pass,
            // later loads of the same version skip it.
            if (v_PellaRelUser.UserAccountState.AllowedlistCheckedVersion != appVersion)
            {
                var allowedList = await ApplicationContainer.Resolve<ITormeVia>().GetAllowedListedDevices();
                // A null device list counts as undetermined, the same as a failed call.
                if (allowedList.Status != ApiCallStatus.Success || allowedList.ResultData?.SupportedDevices == null)
                {
                    evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.AllowedlistUndetermined;
                    evaluationResult.ApiCallResult = allowedList;
                    return evaluationResult;
                }

                var model = v_CrossPlatformService.GetModelName();
                var osVersion = v_CrossPlatformService.GetOperatingSystemVersion();
                // A phone passes when some entry has the same model, ignoring case, and an OS at
                // or above that entry's minimum.
                if (!allowedList.ResultData.SupportedDevices.Any(device => string.Equals(device.Model, model, StringComparison.OrdinalIgnoreCase) && osVersion >= device.MinimumOSVersion))
                {
                    Logger.Information("{Model} with OS {Version} is not on the allowed-device list", model, osVersion);
                    evaluationResult.LoadingEvaluationStatus = LoadingEvaluationStatus.AllowedlistCheckFailed;
                    return evaluationResult;
                }

                // The version is recorded only after a pass, so a failed or undetermined check
                // runs again on the next load.
                await v_PellaRelUser.UserAccountState.UpdateAllowedlistCheckedVersion(appVersion);
            }

            return successor != null ? await successor.EvaluateStatus(evaluationResult, isLaunchNotResume) : evaluationResult;
        }
    }
}
