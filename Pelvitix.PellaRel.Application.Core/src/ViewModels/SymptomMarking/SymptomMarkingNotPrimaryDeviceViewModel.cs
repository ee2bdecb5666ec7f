/*
 * Drives the confirmation flow for making this phone the primary device for symptom marking. The
 * constructor resolves the CareLink gateway, subscribes to account state changes and caches the
 * provider identity. The confirm command checks connectivity and calls SetPrimaryApplication
 * behind a waiting pop-up. On success it downloads the questionnaire and shows a confirmation
 * pop-up, whose button runs FinishPrimaryDeviceSetup to refresh the device status and return to
 * the Dashboard tab. The account subscription is disposed on going back, when symptom marking is
 * switched off, and at the end of setup.
 */
using CommunityToolkit.Mvvm.Input;
using static Pelvitix.PellaRel.Application.Core.Localization.TranslateExtensionForViewModel;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.Logging;
using Microsoft.Maui;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    public class SymptomMarkingNotPrimaryDeviceViewModel : ViewModelBase
    {
        private readonly ICareLinkGateways careLinkGateways;

        private readonly CareLinkIdentity _identity;
        /// <summary>
        /// Disposed with a null-conditional call on each of three exits: GoBack, the
        /// symptom-marking-off event, and the end of setup.
        /// </summary>
        private readonly IDisposable accountStateChangeUpdateSubscription;
        private static ILogger logger => Log.Logger.ForContext(nameof(SymptomMarkingNotPrimaryDeviceViewModel), "ViewModal");

        public SymptomMarkingNotPrimaryDeviceViewModel() : base()
        {
            careLinkGateways = ViewModelLocator.Resolve<ICareLinkGateways>();

            accountStateChangeUpdateSubscription = v_PellaRelUser.UserAccountStateChangeUpdates.Subscribe(OnUserAccountStateChanged);

            // The identity is fixed at construction; the cast throws InvalidCastException if the
            // provider identity is not a CareLinkIdentity.
            _identity = (CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId);
        }

        /// <summary>
        /// Command for Confirm Primary Device
        /// </summary>
        public IAsyncRelayCommand ConfirmPrimaryDeviceCommand => new AsyncRelayCommand(ConfirmPrimaryDevice);

        /// <summary>
        /// Go back to Symptom Marking Not Primary with disposing of subscription
        /// </summary>
        public override void GoBack()
        {
            // Dispose before navigating so account events stop reaching this view model once the
            // page is left.
            accountStateChangeUpdateSubscription?.Dispose();
            base.GoBack();
        }

        private async Task ConfirmPrimaryDevice()
        {

            if (HasInternetConnection())
            {
                // Pop-up work is sent to the main thread because this method can continue after
                // awaits on another thread.
                v_CrossPlatformService.InvokeOnMainThread(ShowSignInWaitingPopUp);
                logger.LogVTDebug("Device Connected");

                var configuraitonResult = await careLinkGateways.SetPrimaryApplication(_identity);

                // The waiting pop-up is closed whatever the result, before the status is
                // inspected.
                v_CrossPlatformService.InvokeOnMainThread(v_PopUpService.ClosePopUp);

                if (configuraitonResult.Status == ApiCallStatus.Success)
                {
                    PopUpName = PopUpNames.PrimaryMobileDeviceConfirmation;

                    // Only a "-GB" suffix is removed, e.g. "en-GB" becomes "en", while "fr-CA"
                    // passes through unchanged.
                    var twoLetterIso639LanguageName = TranslateLocalize.TwoLetterISOLanguageNameAlongWithRegion().Replace("-GB", "");
                    await ApplicationContainer.Resolve<ISymptomMarkingCommon>().DownloadQuestionnaireFromCareLink(
                            twoLetterIso639LanguageName,
                            (CareLinkIdentity)v_ApplicationService
                                .GetProviderIdentity(DeviceCommunicationId));
                    // The confirmation pop-up appears only after the questionnaire download
                    // finishes; its button leads to FinishPrimaryDeviceSetup.
                    v_CrossPlatformService.InvokeOnMainThread(ShowPrimaryDeviceConfirmationPopUp);
                }
                else
                {
                    logger.Error("Shiny Notification Failure");
                    // Failure reporting is left to the base class handler, which receives the
                    // whole result.
                    await HandleAPICallFailure(configuraitonResult);
                }
            }
            else
            {
                v_CrossPlatformService.InvokeOnMainThread(ShowNoConnectivityPopUp);
                logger.Warning("No internet connectivity");
            }
        }

        internal void OnUserAccountStateChanged(UserAccountStateChangeEvent userAccountStateChangeEvent)
        {
            // Only the No status reacts; any other value leaves the page and subscription in
            // place.
            if (userAccountStateChangeEvent.SymptomMarking == SymptomMarkingStatus.No)
            {
                accountStateChangeUpdateSubscription?.Dispose();
                // Disposing first stops repeated events from queuing more than one stack removal.
                v_CrossPlatformService.InvokeOnMainThread(RemoveFromStack);
            }
        }

        private async Task FinishPrimaryDeviceSetup()
        {
            v_CrossPlatformService.InvokeOnMainThread(ShowStatusCheckWaitingPopUp);

            var deviceCommunicationStatusResult = await v_PellaRelUser
                .PerformDeviceCommunicationStatusCheck(_identity);

            // The status is applied only when the current monitor is a LinqIIDeviceMonitor;
            // otherwise this step is skipped, but the pop-up still closes and navigation still
            // happens.
            if (v_ApplicationService.GetDeviceMotitorByDeviceCommunicationId(v_ApplicationService.DeviceCommunicationId) is LinqIIDeviceMonitor monitor)
            {
                monitor.UpdateDeviceCommunicationStatus(deviceCommunicationStatusResult);
                await monitor.PerformAction(monitor.EvaluateStatusesAndDetermineActionToPerform());
            }

            v_CrossPlatformService.InvokeOnMainThread(v_PopUpService.ClosePopUp);
            accountStateChangeUpdateSubscription?.Dispose();
            // Reinitializes navigation at the main tabbed page on the Dashboard tab, leaving this
            // flow.
            await v_NavigationService.ReInitializeAsync<MainTabbedPageViewModel>(parameter: MainTabbedPageTab.Dashboard);
        }

        private void ShowSignInWaitingPopUp()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);
        }

        private void ShowPrimaryDeviceConfirmationPopUp()
        {
            // PopUpName was set to the confirmation pop-up before this runs; buttonId is ignored,
            // so any button continues setup.
            v_PopUpService.GeneratePopUp(PopUpName, null,
                buttonId =>
            {
                v_PopUpService.ClosePopUp();
                // Setup is started without awaiting, so the button callback returns at once.
                _ = FinishPrimaryDeviceSetup().ConfigureAwait(false);
            });
        }

        private void ShowNoConnectivityPopUp()
        {
            // Any open pop-up, such as a waiting one, is closed before the no-connectivity pop-up
            // is shown.
            v_PopUpService.ClosePopUp();
            v_PopUpService.GeneratePopUp(PopUpNames.SymptomMarkingNoConnectivity);
        }

        private void ShowStatusCheckWaitingPopUp()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);
        }

        private void RemoveFromStack()
        {
            v_NavigationService.RemoveFromStackAsync();
        }
    }
}
