/*
 * Builds the data for a page sheet that reports a transmission as not sent, and handles its two
 * buttons. The constructor fills a PageSheetViewData with localized texts, an icon, a color from
 * the application resources and both commands, and the view reads all of it through
 * PageSheetViewData. The positive button closes the modal and then reports Ok to
 * PopupButtonHandler. The help button opens HelpPageSheetViewModel as a modal with an id that
 * depends on the platform.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;

public class TransmissionNotSentPageSheetViewModel : PageSheetViewModelBase
{
    #region Properties
    /// <summary>
    /// Built once in the constructor, so its texts are localized only at that moment.
    /// </summary>
    private readonly PageSheetViewData _pageSheetViewData;

    public PageSheetViewData PageSheetViewData => _pageSheetViewData;
    #endregion

    #region Command
    /// <summary>
    /// Each read returns a new Command, so the sheet keeps the instance the constructor read.
    /// </summary>
    public ICommand TransmissionNotSentPageSheetCloseCommand => new Command(OnTransmissionNotSentPageSheetClose);

    public ICommand HelpCommand => new Command(OnHelp);
    #endregion

    #region Constructor
    public TransmissionNotSentPageSheetViewModel()
    {
        // This needs Application.Current to be set when the view model is created, and the
        // resource under that key must be a Color for the cast to work.
        _pageSheetViewData = new()
        {
            Description = TranslateExtensionForViewModel.Localize("Ddfisa71p6kot2ha9226n84dz8l214sgt5mfty1qj9ti4vig9o7rya3i7eckfqpfps8gs9yk96mis0nmxb1r1xxtas8a7h9g39a0wfj"),
            PositiveText = TranslateExtensionForViewModel.Localize("Adefpkshgcfmvpomdbhmyw9gf9lsrl8kcvd1d92fwun_tp29pu02b535r7ngjjdhhf97l_jruzgoz03m07hhmxkowelsbe86buoip"),
            IconName = "Ddfisa71p6kot2ha9226n84dz8l214sgt5mfty1qj9ti4vig9o7rya3i7eckfqpfps8gs9yk96mis0nmxb1r1xxtas8a7h9g39a0wfj",
            IconHexColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Qz8eoo9z4s2zm2xy4e59hk9csu9143zixiapcrepb0ulyh6p47qw5utnmtenuw8dlmp9qee8rn5fylr3usibx3tjc39"],
            PositiveCommand = TransmissionNotSentPageSheetCloseCommand,
            Title = TranslateExtensionForViewModel.Localize("Adefpkshgcfmvpomdbhmyw9gf9lsrl8kcvd1d92fwun_tp29pu02b535r7ngjjdhhf97l_jruzgoz03m07hhmxkowelsbe86bu0iqp"),
            HelpCommand = HelpCommand,
            AutomationId = "Adefpkshgcfmvpomdbhmyw9gf9lsrl8kcvd1d92fwun_tp29pu02b535r7ngjjdhhf97l_jruzgoz03m07hhmxkowelsbe86bu0iqp"
        };
    }
    #endregion

    #region Methods
    private async Task TransmissionNotSentPageSheetCloseAsync()
    {
        // The modal is closed before the handler runs, so the handler sees the sheet already
        // dismissed. If no handler is set, the close happens alone.
        await v_NavigationService.CloseModalAsync();
        PopupButtonHandler?.Invoke(Services.PopUpService.PopupButtonId.Ok);
    }

    private async Task HelpCommandExecute()
    {
        // iOS gets one help id and every other platform gets the other.
        var platformId = v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS
            ? "Eabbopojpdxsvwgk5uo7ctebg82je3bfnuss07_i7fou"
            : "Ecbrpu8zs2faws_a637m5giejky8yzozp_azdyruh0rpsz2cbk0";
        await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(platformId, null);
    }

    /// <summary>
    /// The async void wrapper lets the Action-based Command run the Task method.
    /// </summary>
    private async void OnTransmissionNotSentPageSheetClose()
    {
        await TransmissionNotSentPageSheetCloseAsync();
    }

    private async void OnHelp()
    {
        await HelpCommandExecute();
    }
    #endregion
}
