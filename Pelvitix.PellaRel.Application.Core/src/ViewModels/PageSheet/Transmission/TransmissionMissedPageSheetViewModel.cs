/*
 * Runs the modal page sheet shown for a missed transmission. The constructor fills the sheet's
 * display data and wires its positive and help buttons to commands. The positive button closes the
 * modal and runs a platform status check, and the check's result picks what comes next: a manual
 * transmission with a stay-close prompt, a cannot-be-sent sheet, or a not-sent sheet. Bringing the
 * app to the foreground clears the application service's missed-transmission flag and closes the
 * modal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Serilog;
namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission
{
    using RB = Microsoft.Maui.Controls.rzyoila2;

    public class TransmissionMissedPageSheetViewModel : PageSheetViewModelBase
    {
        private PageSheetViewData _modalViewData;
        /// <summary>
        /// Hides any inherited logger of the same name and builds a new contextual logger from
        /// Log.Logger on each access, so it uses whichever global Serilog logger is current.
        /// </summary>
        protected static new ILogger v_Logger => Log.Logger.ForContext(RB.vysdv5xf("ȎȲȨȯȾȸȞȲȳȩȸȥȩ", 605), RB.vysdv5xf("", 33107), false);

        /// <summary>
        /// Each read creates a new Command; the constructor reads it once and keeps that instance
        /// in ModalViewData.
        /// </summary>
        public ICommand TransmissionMissedCommand => new Microsoft.Maui.Controls.Command(OnTransmissionMissed);

        public ICommand HelpCommand => new Microsoft.Maui.Controls.Command(OnHelpRequested);

        public PageSheetViewData ModalViewData
        {
            get => _modalViewData;
            set => _modalViewData = value;
        }

        public TransmissionMissedPageSheetViewModel()
        {
            // Reads Application.Current.Resources during construction, so the MAUI application and
            // the resource must already exist; a missing key throws from the indexer and a value
            // of another type fails the Color cast.
            ModalViewData = new PageSheetViewData()
            {
                PositiveText = TranslateExtensionForViewModel.Localize(RB.vysdv5xf("", 14852)),
                IconName = RB.vysdv5xf("੨\u0A62੮੯ਫ਼\u0A65\u0A60ੲ੩\u0A63੮\u0A60ੳ\u0A65ਫ਼ੳ\u0A64੬੮ੵ\u0A64ਫ਼੬੮੯੨ੵ੮ੳ੨੯੦ਯੱ੯੦", 2561),
                IconHexColor = (Microsoft.Maui.Graphics.Color) Microsoft.Maui.Controls.Application.Current.Resources[RB.vysdv5xf("", 19550)],
                PositiveCommand = TransmissionMissedCommand,
                Title = TranslateExtensionForViewModel.Localize(RB.vysdv5xf("", 42654)),
                HelpCommand = HelpCommand,
                AutomationId = RB.vysdv5xf("", 53994)
            };
        }

        private void OnTransmissionMissed()
        {
            // Neither task is awaited, so the status check starts without waiting for the modal to
            // finish closing.
            _ = v_NavigationService.CloseModalAsync();
            // OnPlatformStatusChecked receives the check's outcome as a callback, with the two
            // statuses from GetExcludedPlatformStatuses passed as exclusions.
            _ = PerformPlatformStatusCheckAsync(OnPlatformStatusChecked, GetExcludedPlatformStatuses(), false);
        }

        public override void HandlePlatformEvent(PlatformEvents events)
        {
            // Only the AppForeGround event acts; every other event is ignored.
            if (events == PlatformEvents.AppForeGround)
            {
                v_ApplicationService.IsMissedTransmissionDisplayed = false;
                _ = v_NavigationService.CloseModalAsync();
            }
        }

        private void OnPlatformStatusChecked(PlatformCheckStatus platformCheckStatus)
        {
            switch (platformCheckStatus)
            {
                // Both of these statuses lead toward a manual transmission, with the device
                // monitor looked up by the base class's DeviceCommunicationId.
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_USER_FEEDBACK_PRESENT:
                    var orionDeviceMonitor = v_ApplicationService.GetDeviceMotitorByDeviceCommunicationId(DeviceCommunicationId) as IOrionDeviceMonitor;
                    if (orionDeviceMonitor!.CanPerformManualTransmission())
                    {
                        InitiateManualTransmission(orionDeviceMonitor);
                    }
                    else
                    {
                        v_Logger.Debug(RB.vysdv5xf("", 16018));
                        // When the monitor refuses a manual transmission, the cannot-be-sent sheet
                        // opens with the SessionConfirmationPending error code.
                        _ = v_NavigationService.NavigateToModalAsync<TransmissionCannotBeSentPageSheetViewModel>(new ErrorCodeContainer(ErrorCodes.SessionConfirmationPending), PopupButtonHandler)!;
                    }
                    break;
                // Each connectivity, permission or transmission failure leads to the same not-sent
                // sheet, opened with no parameter.
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_DISABLED:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_BLUETOOTH_PERMISSION_DENIED:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_DISABLED:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_PERMISSION_DENIED:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_NOTIFICATIONS_DISABLED:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_NO_INTERNET_CONNECTION:
                case PlatformCheckStatus.PLATFORM_CHECK_STATUS_TRANSMISSION_FAILURE:
                    _ = v_NavigationService.NavigateToModalAsync<TransmissionNotSentPageSheetViewModel>(null!, PopupButtonHandler)!;
                    break;
                // Any status not listed above, such as DASH_MEMORY_FULL or SESSION_IN_PROGRESS,
                // ends here without navigation.
                default:
                    break;
            }
        }
        private void InitiateManualTransmission(IOrionDeviceMonitor orionDeviceMonitor)
        {
            v_Logger.Information(RB.vysdv5xf("", 14096));
            v_Logger.Information(RB.vysdv5xf("", 29992));
            v_Logger.Information(RB.vysdv5xf("", 16171));

            if (orionDeviceMonitor != null)
            {
                v_Logger.Information(RB.vysdv5xf("", 60125));
                v_Logger.Information(RB.vysdv5xf("", 28483));
                // Starts the transmission only for a non-null monitor, but the stay-close sheet
                // below opens in either case.
                orionDeviceMonitor.InitiateManualTransmission();
            }
            v_Logger.Debug(RB.vysdv5xf("͌ͧ\u0378ͼͬͼ̩͙ͬͧͮ͠ͻͦ͠ͻ͠ͽͰ̩̳̫ͭͨͥͦͮ͠͝ͻͨͧͺͤ͠ͺͺ̩ͦͧ͠͠ͺ̩̩ͧ͠\u0379ͻͦͮͻͬͺͺ̫", 777));
            // Whichever button is pressed on the stay-close sheet, the stored PopupButtonHandler,
            // if set, is invoked with PopupButtonId.Yes.
            _ = v_NavigationService.NavigateToModalAsync<StayCloseToTransmissionPageSheetViewModel>(null!, (PopupButtonId buttonId) => PopupButtonHandler?.Invoke(PopupButtonId.Yes));
        }

        /// <summary>
        /// Builds a new two-item list on each call.
        /// </summary>
        private static List<PlatformCheckStatus> GetExcludedPlatformStatuses()
        {
            return new()
            {
                PlatformCheckStatus.PLATFORM_CHECK_STATUS_DASH_MEMORY_FULL,
                PlatformCheckStatus.PLATFORM_CHECK_STATUS_SESSION_IN_PROGRESS
            };
        }

        /// <summary>
        /// Returns void so it fits the Command's action; nothing awaits it.
        /// </summary>
        private async void OnHelpRequested()
        {
            await OpenHelpAsync();
        }

        private async Task OpenHelpAsync()
        {
            // Opens the help sheet with a string parameter and no button handler.
            await v_NavigationService.NavigateToModalAsync<Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help.HelpPageSheetViewModel>(RB.vysdv5xf("", 32382), null);
        }
    }
}
