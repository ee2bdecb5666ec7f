/*
 * Backs the low data mode pop-up, whose only actions are OK and help. OK dismisses the pop-up and
 * then reports PopupButton1 through the optional PopupButtonHandler, so the caller acts only after
 * the pop-up is gone. Help opens a modal help sheet titled by the low data mode key name.
 */
using System.Net.Http.Headers;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck
{
    public class LowDataModePopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Both properties return a new Command on every read.
        /// </summary>
        public ICommand LowDataModePopUpOKCommand => new Command(LowDataModePopUpOKCommandExecute);
        public ICommand HelpCommand => new Command(HelpCommandExecute);

        private void LowDataModePopUpOKCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        private void HelpCommandExecute()
        {
            v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.LowDataModePopUpHelpPageTitle)).ConfigureAwait(true);
        }
    }
}
