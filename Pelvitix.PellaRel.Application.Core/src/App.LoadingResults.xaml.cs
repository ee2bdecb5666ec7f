using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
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

            var navigationStack = JsonConvert.DeserializeObject<List<PageData>>((string)pellaRelPreferences.Get(PreferenceConstants.NavigationStackKey, string.Empty));

            if (this.navigationStack != null)
            {
                return;
            }

            if (!LoadingEvaluationResult.IsLaunchNotResume && LoadingEvaluationResult.NavigationAction == NavigationAction.SplashScreen)
            {
                LoadingEvaluationResult.NavigationAction = NavigationAction.RestoreScreen;
                LoadingEvaluationResult.LastNavigationStack = navigationStack;
                pellaRelPreferences.Remove(PreferenceConstants.NavigationStackKey);
                this.navigationStack = null;
            }
        }

        /// <summary>
        /// The loading process has finished: its result decides the screen and the popups.
        /// </summary>
        private Task OnMainPageContentLoaded(LoadingEvaluationResult evaluationResult)
        {
            return Dispatcher.DispatchAsync(() => HandleLoadingEvaluationResultAsync(evaluationResult));
        }

        /// <summary>
        /// Applies the result before its navigation action is handled: the saved screens to restore,
        /// then the popups and the current page's share of the result.
        /// </summary>
        private static Task ProcessEvaluationResultAsync(LoadingEvaluationResult evaluationResult)
        {
            var app = (App)Current;
            app.HandleNavigationStackRestore(evaluationResult);
            app.UpdateUIForLaunchNotResume(evaluationResult);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A result whose messages are not shown as a card is handled as a plain result.
        /// </summary>
        private static Task ProcessExtendedEvaluationResultAsync(LoadingEvaluationResultExtended response)
        {
            return HandleLoadingEvaluationResultAsync(response);
        }

        /// <summary>
        /// The screens find the signed-in patient's device through the application service.
        /// </summary>
        private static void UpdateCareLinkCartridgeStateResult(LoadingEvaluationResult evaluationResult, IPellaRelUser pellaRelUser)
        {
            if (evaluationResult.CareLinkCartridge != null && pellaRelUser.HasUserLoggedIn())
            {
                ViewModelLocator.Resolve<IApplicationService>().DeviceCommunicationId = evaluationResult.CareLinkCartridge.DeviceCommunicationId;
            }
        }

        /// <summary>
        /// The allowed-device list could not be had: a signed-in patient goes on, a new user is told
        /// that the system is not available.
        /// </summary>
        private static PopUpNames GetAllowedlistUpdatePopup(LoadingEvaluationResult evaluationResult)
        {
            return evaluationResult.CareLinkCartridge == null ? PopUpNames.SystemTemporarilyUnavailablePopUp : PopUpNames.None;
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
            if (evaluationResult.CareLinkCartridge == null || evaluationResult.ApiCallResult?.Status == ApiCallStatus.NetworkException)
            {
                Logger.Error("Restauro app while careLink cartridge failed");

                var currentPageViewModel = ViewModelLocator.Resolve<INavigationService>().CurrentPageViewModel;
                if (currentPageViewModel is MainTabbedPageViewModel)
                {
                    Logger.Error("Restauro app while platform failed ");
                }
                else
                {
                    var maskedErrorCode = ErrorCodeContainer.GetMaskedErrorCode((int)(evaluationResult.ApiCallResult?.HttpStatusCode ?? 0), evaluationResult.ApiCallResult?.ErrorMessage);
                    var errorCode = new ErrorCodeContainer(ErrorCodes.HttpErrorAvailable, maskedErrorCode);

                    popUpService.GeneratePopUp(PopUpNames.SystemTemporarilyUnavailablePopUp, errorCode: errorCode);
                }
            }
            else
            {
                Logger.Error("UpdateUIForLoadingError evaluationResult.ApiCallResult.Status: {Status}", evaluationResult.ApiCallResult?.Status);

                if (evaluationResult.AppNotification?.PlatformStatusCheckResult != null)
                {
                    evaluationResult.AppNotification.PlatformStatusCheckResult.UpdateIsNetworkAvailable();
                }
                else
                {
                    var platformStatus = await ViewModelLocator.Resolve<IPlatformStateService>().PerformPlatformStateCheck();
                    platformStatus.UpdateIsNetworkAvailable();

                    (evaluationResult.AppNotification ??= new AppNotification()).PlatformStatusCheckResult = platformStatus;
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
            if (evaluationResult.ApiCallResult?.Status == ApiCallStatus.ServerError)
            {
                var key = new Dictionary<PopUpNames, object>();
                key.Add(PopUpNames.CareLinkServerDownPopUp, evaluationResult.ApiCallResult.AvailableIn);

                if (evaluationResult.AppNotification != null)
                {
                    evaluationResult.AppNotification.PopUpsToBeShown = key;
                }
                else
                {
                    Logger.Error($"UpdateAppForApiStatus got passes retry, but evaluationResult.AppNotification is null, weird. setting to null");
                }
            }
            else if (evaluationResult.ApiCallResult?.HttpStatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                evaluationResult.AppNotification = null;
                ViewModelLocator.Resolve<INavigationService>().CurrentPageViewModel?.HandleApplicationLogoutEvent(evaluationResult.ApiCallResult.LogoutEvent);
            }
            else
            {
                await UpdateUIForLoadingError(evaluationResult, popUpService);
            }
        }
    }
}
