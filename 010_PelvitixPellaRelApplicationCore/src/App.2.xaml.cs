using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Preferences;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.Views;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Maui.Devices;
using Prisatix.MAUI;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

#if IOS
using UIKit;
#endif

namespace Pelvitix.PellaRel.Application.Core
{
    /// <summary>
    /// Main app class...
    /// </summary>
    public partial class App : Microsoft.Maui.Controls.Application
    {
        /// <summary>
        /// Handle Navigation stack restore for new app start up and resume
        /// </summary>
        private void HandleNavigationStackRestore(LoadingEvaluationResult LoadingEvaluationResult)
        {
            var pellaRelPreferences = ViewModelLocator.Resolve<IPellaRelPreferences>();

            if (!pellaRelPreferences.ContainsKey(PreferenceConstants.NavigationStackKey))
            {
                return;
            }

            var navigationStack = JsonConvert.DeserializeObject<List<PageData>>(pellaRelPreferences.Get(PreferenceConstants.NavigationStackKey, string.Empty));

            if (u53z_yosb != null)
            {
                return;
            }

            if (!LoadingEvaluationResult.IsLaunchNotResume && (LoadingEvaluationResult.NavigationAction == NavigationAction.TransmitterStatus || LoadingEvaluationResult.NavigationAction == NavigationAction.CarelinkAPIStatus))
            {
                LoadingEvaluationResult.NavigationAction = NavigationAction.CheckGalaxyAgain;
                LoadingEvaluationResult.LastNavigationStack = navigationStack;
                pellaRelPreferences.Remove(PreferenceConstants.NavigationStackKey);
                u53z_yosb = null;
            }
        }

        private async void UpdateUIForLaunchNotResume(LoadingEvaluationResult evaluationResult)
        {
            var navigationService = ViewModelLocator.Resolve<INavigationService>();
            var PellaRelPreferences = ViewModelLocator.Resolve<IPellaRelPreferences>();
            var pellaRelUser = ViewModelLocator.Resolve<IPellaRelUser>();

            await Dispatcher.DispatchAsync(async () =>
            {
                HandleNavigationStackRestore(evaluationResult);
                UpdateCareLinkCartridgeStateResult(evaluationResult, pellaRelUser);
                if (evaluationResult.DeviceChangeOutOccured || evaluationResult.IsPDSUnenrolled)
                {
                    AnalyticsUtility.UpdateMetadata();
                }
                await UpdateAppForErrorsAsync(evaluationResult);
                if (evaluationResult.AppNotification != null)
                {
                    if (evaluationResult.IsLaunchNotResume && evaluationResult.LastNavigationStack == null && evaluationResult.LoadingStrategyType != LoadingStrategyType.Full)
                    {
                        if (PellaRelPreferences.ContainsKey(PersistedLoadingEvaluationResult.LoadingEvaluationResultKey))
                        {
                            PellaRelPreferences.Remove(PersistedLoadingEvaluationResult.LoadingEvaluationResultKey);
                        }

                        var persistedEvaluationResult = JsonConvert.SerializeObject(new PersistedLoadingEvaluationResult(evaluationResult));
                        PellaRelPreferences.Set(PersistedLoadingEvaluationResult.LoadingEvaluationResultKey, persistedEvaluationResult);
                    }
                    else
                    {
                        await navigationService.CurrentPageViewModel.HandleLoadingProcessResult(evaluationResult);
                    }
                }
            });
        }

        private static async Task UpdateUIForLoadingError(LoadingEvaluationResult evaluationResult, IPopUpService popUpService)
        {
            if (evaluationResult.CareLinkCartridge == null || evaluationResult.ApiCallResult?.Status == ApiCallStatus.NoConnection)
            {
                logger.Error("Restauro app while careLink cartridge failed");

                var currentPageViewModel = ViewModelLocator.Resolve<INavigationService>().CurrentPageViewModel;
                if (currentPageViewModel is MainTabbedPageViewModel)
                {
                    logger.Error("Restauro app while platform failed ");
                }
                else
                {
                    var maskedErrorCode = ErrorCodeContainer.GetMaskedErrorCode((int)evaluationResult.ApiCallResult.HttpStatusCode, evaluationResult.ApiCallResult.ErrorMessage);
                    var errorCode = new ErrorCodeContainer(ErrorCodes.HttpErrorAvailable, maskedErrorCode);

                    popUpService.GeneratePopUp(PopUpNames.SystemTemporarilyUnavailablePopUp, errorCode: errorCode);
                }
            }
            else
            {
                logger.Error("UpdateUIForLoadingError evaluationResult.ApiCallResult.Status: {Status}", evaluationResult.ApiCallResult?.Status);

                if (evaluationResult.AppNotification.PlatformStatusCheckResult != null)
                {
                    evaluationResult.AppNotification.PlatformStatusCheckResult.UpdateIsNetworkAvailable();
                }
                else
                {
                    var platformStatus = await ViewModelLocator.Resolve<IPlatformStateService>().PerformPlatformStateCheck();
                    platformStatus.UpdateIsNetworkAvailable();

                    evaluationResult.AppNotification.PlatformStatusCheckResult = platformStatus;
                }
            }
        }

        private static async Task UpdateAppForErrorsAsync(LoadingEvaluationResult evaluationResult)
        {
            var popUpService = ViewModelLocator.Resolve<IPopUpService>();

            switch (evaluationResult.LoadingEvaluationStatus)
            {
                case LoadingEvaluationStatus.AppVersionTooLow:
                    popUpService.GeneratePopUp(PopUpNames.AppUpdateRequiredPopUp);
                    break;
                case LoadingEvaluationStatus.PlatformOSVersionTooHigh:
                    popUpService.GeneratePopUp(PopUpNames.OSNotSupportedPopUp);
                    break;
                case LoadingEvaluationStatus.AllowedlistCheckFailed:
                    popUpService.GeneratePopUp(PopUpNames.PhoneNotCompatiblePopUp);
                    break;
                case LoadingEvaluationStatus.AllowedlistUndetermined:
                    var popupName = GetAllowedlistUpdatePopup(evaluationResult);
                    if (popupName != PopUpNames.None)
                    {
                        popUpService.GeneratePopUp(popupName, errorCode: new ErrorCodeContainer(ErrorCodes.AllowedListCouldNotBeDownloaded, 0));
                    }
                    break;

                case LoadingEvaluationStatus.PassedSoFarWithError:
                    await UpdateAppForApiStatusAsync(evaluationResult, popUpService);
                    break;
            }
        }

        private static async Task UpdateAppForApiStatusAsync(LoadingEvaluationResult evaluationResult, IPopUpService popUpService)
        {
            if (evaluationResult.ApiCallResult?.Status == ApiCallStatus.Retry)
            {
                var key = new Dictionary<PopUpNames, object>();
                key.Add(PopUpNames.CareLinkServerDownPopUp, evaluationResult.ApiCallResult.AvailableIn);

                if (evaluationResult.AppNotification != null)
                {
                    evaluationResult.AppNotification.PopUpsToBeShown = key;
                }
                else
                {
                    logger.Error($"UpdateAppForApiStatus got passes retry, but evaluationResult.AppNotification is null, weird. setting to null");
                }
            }
            else if (evaluationResult.ApiCallResult?.HttpStatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                evaluationResult.AppNotification = null;
            }
            else
            {
                await UpdateUIForLoadingError(evaluationResult, popUpService);
            }
        }
    }
}
