/*
 * Shows blocking page sheets for patient-data unenrollment and missed transmissions, and routes
 * notification, location and Bluetooth permission prompts to the right popup. Both page-sheet
 * paths follow the same order: return early if the modal is already stacked, set the
 * missed-transmission flag, tear down an in-progress onboarding guide, then push the modal with a
 * close callback. The permission handlers choose a popup or the system prompt by platform. Popup
 * callbacks write the shared platform-check fields v_PlatformStatusCheck, platformStateCheckAction
 * and isPlatformCheckFinish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using System.Net;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common
{
    /// <summary>
    /// Base ViewModel.
    /// </summary>
    public partial class ViewModelBase : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Checking weather PDS feature is turned off or not while app is on foreground
        /// </summary>
        /// <param name="pdsFeatureId">PDS feature Id</param>
        public async Task DisplayPDSUnenrollmentScreenAndCleanup(PdsFeatureId? pdsFeatureId = null)
        {
            // Returning early keeps repeated calls from stacking a second unenroll sheet.
            if (v_NavigationService.IsModalExistsInStack(typeof(UnenrollViewModel)))
                return;

            // This is the same flag the transmission-missed path sets, so either sheet marks it.
            v_ApplicationService.IsMissedTransmissionDisplayed = true;
            // Awaited before any navigation, so the unenrolled state is stored before the
            // onboarding teardown or the modal push starts.
            await v_PellaRelUser.UserAccountState.UpdatePatientDataUnenrolled(true);

            // The guide must be closed, its status reset to NotStarted and its page popped before
            // the modal is pushed, or the modal would open over the guide.
            if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.InProgress)
            {
                var onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
                onBoardingGuideService.CloseOnBoarding(false);
                OnboardingPageStatus = OnBoardingPageStatus.PageClose;
                v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.NotStarted;
                await v_NavigationService.RemoveFromStackAsync();
            }

            // The close callback ignores its argument and always runs the onboarding close command
            // with false.
            await v_NavigationService.NavigateToModalAsync<UnenrollViewModel>(null, _ => CloseOnBoardingGuide());
        }

        private void CloseOnBoardingGuide()
        {
            OnBoardingCloseCommandExecute(false);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it and any exception it throws is not
        /// returned to them.
        /// </summary>
        protected async void DisplayTransmissionMissedPageSheet()
        {
            if (v_NavigationService.IsModalExistsInStack(typeof(TransmissionMissedPageSheetViewModel)))
                return;

            v_ApplicationService.IsMissedTransmissionDisplayed = true;

            if (v_OnBoardingDisplayStatus == OnBoardingDisplayStatus.InProgress)
            {
                var onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
                onBoardingGuideService.CloseOnBoarding(false);
                OnboardingPageStatus = OnBoardingPageStatus.PageClose;
                v_OnBoardingDisplayStatus = OnBoardingDisplayStatus.NotStarted;
                await v_NavigationService.RemoveFromStackAsync();
            }

            // The chosen button is discarded, so every way of closing the sheet leads to
            // OnTransmissionMissedPageSheetClosed.
            await v_NavigationService.NavigateToModalAsync<TransmissionMissedPageSheetViewModel>(null, OnTransmissionMissedPageSheetActionSelected);
        }

        private void OnTransmissionMissedPageSheetActionSelected(PopupButtonId buttonId)
        {
            OnTransmissionMissedPageSheetClosed();
        }

        private async void InitializeAppPermission()
        {
            // The finish flag is set at the start, before the platform check, so every branch
            // below leaves it true.
            isPlatformCheckFinish = true;
            var platformStateService = ViewModelLocator.Resolve<IPlatformStateService>();

            // Only Android where IsAndroidTorHigher is true takes the request path; iOS and other
            // Android versions get the generic permission-off popup.
            if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.Android && platformStateService.IsAndroidTorHigher())
            {
                // Specific requirement - notifications push twice if multiple tapped 'Allow' button of system Prompt, this condition only for the issue.
                if (IsSignUpPushNotificationPermissionRequested)
                    return;

                // When no rationale should be shown, the method shows the settings popup and skips
                // the request.
                if (!platformStateService.ShouldShowRationalPermissionForAppNotification())
                {
                    v_PopUpService.GeneratePopUp(PopUpNames.NotificationPermissionOffSettingPopUp);
                    return;
                }

                // The requested flag is cleared first, and the required-popup action then runs
                // with a null result.
                await ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState.UpdatePushPermissionRequested(false);
                await ExecuteNotificationsRequiredPopupActionFromLoadingInformationPage(null);
            }
            else
                v_PopUpService.GeneratePopUp(PopUpNames.NotificationPermissionOffPopup);
        }

        /// <summary>
        /// The order is: run the permission action, reset the app-updated flag, record the request
        /// as made, then branch on whether permission was granted.
        /// </summary>
        private async void OnNotificationsRequiredPopUpActionSelected(PopupButtonId buttonId, LoadingEvaluationResult result)
        {
            // Proceed with launch experience after dismiss.
            bool isPushPermissionGranted = await ExecuteNotificationsRequiredPopupAction();

            // Checking if app is updated to register push token again
            await v_PellaRelUser.UserAccountState.UpdateIsAppLaunchedAfterAppUpdate(false);

            // Save info.
            await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);

            // Fire push permission prompt.
            if (isPushPermissionGranted)
            {
                // The result is applied only when permission was granted, and always before push
                // registration.
                if (result != null)
                {
                    ApplyLoadingEvaluationResult(result);
                }

                ApplicationContainer.Resolve<IPlatformService>().RegisterPush();
            }

            // Specific requirement - iOS Setting won't be showed if initial state is not-determined.
            // The user may proceeds with launch experience after the select action.
            // The second permission triggering checks from Notification Settings.
            else if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
            {
                 // A denial on iOS goes on to the permission-off check. A denial on Android does
                 // nothing more here.
                 await VerifyPushNotificationPermissionOff();
            }

            if (result != null)
            {
                // The notification state is updated whenever a result exists, whether or not
                // permission was granted.
                UpdateAppNotificationState(result.AppNotification);
            }
        }
        private void ShowAndroidQAndHigherLocationPermissionSettingsPopup()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.AndroidQAndHigherAppLocationPermissionSettingsPopUp, null, (buttonId) =>
            {
                // The status is set to denied whatever button is chosen. Settings clears the
                // pending check action and marks the check finished; any other button calls
                // PermissionOffPopupSettingsActions with false.
                v_PlatformStatusCheck = PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED;
                if (buttonId != PopupButtonId.PopupButtonSetting)
                    PermissionOffPopupSettingsActions(v_PlatformStatusCheck, false);
                else
                {
                    platformStateCheckAction = null;
                    isPlatformCheckFinish = true;
                }
            });
        }

        private void ShowAndroidSAndHigherBluetoothPermissionSettingsPopup()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.AndroidSAndHigherAppBluetoothPermissionSettingsPopUp, null, (buttonId) =>
            {
                // Works the same way as the location popup, but records Bluetooth permission as
                // denied.
                v_PlatformStatusCheck = PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED;
                if (buttonId != PopupButtonId.PopupButtonSetting)
                    PermissionOffPopupSettingsActions(v_PlatformStatusCheck, false);
                else
                {
                    platformStateCheckAction = null;
                    isPlatformCheckFinish = true;
                }
            });
        }
        private Task FetchNoResponseViewAvailabilityFromPDSAndModifyDevices()
        {
            // Passes a 500 ms delay and OnPageAppeared to WaitAndExecute and returns its task to
            // the caller.
            return WaitAndExecute(TimeSpan.FromMilliseconds(500), OnPageAppeared);
        }
    }
}
