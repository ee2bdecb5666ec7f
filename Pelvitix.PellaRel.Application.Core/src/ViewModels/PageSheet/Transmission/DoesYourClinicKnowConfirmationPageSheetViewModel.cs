/*
 * Builds the data for a two-button warning page sheet that asks the user to confirm, with a
 * localized title, description and Yes and Cancel buttons, and handles both buttons. The
 * constructor fills one PageSheetViewData and wires its positive and negative commands to the Yes
 * and No commands. Either button closes the modal and then reports Yes or No to the base class's
 * button handler; only Yes also starts the manual-transmission tap timer.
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

public class DoesYourClinicKnowConfirmationPageSheetViewModel : PageSheetViewModelBase
{

    readonly PageSheetViewData _pageSheetPopup;

    public DoesYourClinicKnowConfirmationPageSheetViewModel()
    {
        // The colour and the title style are both read from the running application's resources,
        // so both keys must be present when this view model is created.
        _pageSheetPopup = new()
        {
            Description = "ManualTransmission_Do_Confirmation_Description".Localize(),
            PositiveText = "ManualTransmission_Yes_Modal_Button".Localize(),
            NegativeText = "ManualTransmission_Cancel_Modal_Button".Localize(),
            IconName = AppIcon.Warning,
            IconHexColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources[PopupStyle.DependencyColor],
            PositiveCommand = MyTransmissionConfirmationYesCommand,
            NegativeCommand = MyTransmissionConfirmationNoCommand,
            Title = "ManualTransmission_Do_Confirmation_Title".Localize(),
            TitleStyle = (Style)Microsoft.Maui.Controls.Application.Current.Resources[PopupStyle.PageSheetTitleStyle],
            AutomationId = "DoesYourClinicKnowConfirmationPopup"
        };
    }

    public ICommand MyTransmissionConfirmationYesCommand
    {
        get
        {
            return new Command(async () => {
                await ModalYesCommandExecute();
            });
        }
    }

    public ICommand MyTransmissionConfirmationNoCommand
    {
        get
        {
            return new Command(async () => {
                await ModalNoCommandExecute();
            });
        }
    }
    private async Task ModalYesCommandExecute()
    {
        // The timer starts before the modal closes, so the time it measures includes the close.
        this.v_ApplicationService.TapStartTimer(TouchEventWorkflow.ManualTransmissionStart);
        await this.v_NavigationService.CloseModalAsync();
        PopupButtonHandler?.Invoke(PopupButtonId.Yes);
    }
    private async Task ModalNoCommandExecute()
    {
        await this.v_NavigationService.CloseModalAsync();
        // Cancel reports No without starting the timer.
        PopupButtonHandler?.Invoke(PopupButtonId.No);
    }
    public PageSheetViewData PageSheetViewData => _pageSheetPopup;

}
