/*
 * Builds the data for a one-button page sheet with a calendar icon, a localized title and an Ok
 * button, and handles that button. The constructor fills one PageSheetViewData and wires its
 * positive command; pressing Ok closes the modal first and then reports PopupButtonId.Ok to the
 * handler held by the base class.
 */
using CommunityToolkit.Mvvm.Input;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;

public class ConsultYourClinicConfirmationPageSheetViewModel : PageSheetViewModelBase
{
    readonly PageSheetViewData _pageSheetPopup;

    public ConsultYourClinicConfirmationPageSheetViewModel()
    {
        // The icon colour is read from the running application's resources, so Application.Current
        // must exist here and the key must hold a Color.
        _pageSheetPopup = new()
        {
            PositiveText = "Modal_Ok".Localize(),
            IconName = AppIcon.Calendar,
            IconHexColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources[PopupStyle.SuccessColor],
            PositiveCommand = MyTransmissionConfirmationOkCommand,
            Title = "TransmissionSendUpload_Title".Localize(),
            AutomationId = "ConsultYourClinicConfirmationPopup"
        };
    }

    public ICommand MyTransmissionConfirmationOkCommand
    {
        get
        {
            // Each get returns a new Command; the sheet keeps the instance read in the
            // constructor.
            return new Command(async () => {
                await ModalOkCommandExecute();
            });
        }
    }

    private async Task ModalOkCommandExecute()
    {
        // Awaiting the close first means the handler runs only after the modal has finished
        // closing.
        await this.v_NavigationService.CloseModalAsync();
        PopupButtonHandler?.Invoke(PopupButtonId.Ok);
    }

    public PageSheetViewData PageSheetViewData => _pageSheetPopup;
}
