/*
 * Shows a yes/no confirmation sheet and reports the user's choice through PopupButtonHandler. Both
 * commands close the modal before invoking the handler, so the caller reacts only after the sheet
 * is gone. The constructor builds a single PageSheetViewData holding localized texts, an icon,
 * resource-based style and colour, and the two commands, and the PageSheetViewData property
 * exposes it.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission
{
    /// <summary>
    /// Contains the view model of the Send Another Transmission Confirmation Page Sheet
    /// </summary>
    public class SendAnotherTransmissionConfirmationPageSheetViewModel : PageSheetViewModelBase
    {
        /// <summary>
        /// Transmission Confirmation Yes Command
        /// </summary>
        public ICommand MyTransmissionConfirmationYesCommand => new Command(async () =>
        {
            await CloseSheet();
            // If no handler is set, the choice is dropped silently after the sheet closes.
            PopupButtonHandler?.Invoke(PopupButtonId.Yes);
        });
        /// <summary>
        /// Transmission Confirmation No Command
        /// </summary>
        public ICommand MyTransmissionConfirmationNoCommand => new Command(async () =>
        {
            await CloseSheet();
            // Same order as the Yes command, reporting No instead.
            PopupButtonHandler?.Invoke(PopupButtonId.No);
        });

        private readonly PageSheetViewData _transmissionConfirmationData;

        /// <summary>
        /// Send Another Transmission Confirmation View Model Constructor
        /// </summary>
        public SendAnotherTransmissionConfirmationPageSheetViewModel()
        {
            // Each command property access creates a new Command, so this data keeps the instances
            // made here. The resource casts require the keys to exist and hold a Style and a
            // Color, otherwise construction fails.
            _transmissionConfirmationData = new PageSheetViewData()
            {
                PositiveText = "YesButtonL".Localize(),
                NegativeText = "NoButtonL".Localize(),
                IconName = "cloud_sync.png",
                PositiveCommand = MyTransmissionConfirmationYesCommand,
                NegativeCommand = MyTransmissionConfirmationNoCommand,
                Title = "SendAnotherTransmissionTitle_L".Localize(),
                TitleStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources["Sentinel_Subheader_Medium"],
                IconHexColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["MedicalAmberDark"],
                AutomationId = "Send_Another_Transmission_Confirmation_PageSheet",
            };
        }
        /// <summary>
        /// My Transmission Confirmation Data
        /// </summary>
        public PageSheetViewData PageSheetViewData { get { return _transmissionConfirmationData; } }

        /// <summary>
        /// Shared by both commands so they close the sheet the same way before the handler runs.
        /// </summary>
        private async Task CloseSheet()
        {
            await v_NavigationService.CloseModalAsync();
        }
    }
}
