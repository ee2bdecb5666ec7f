/*
 * Backs the pop-up shown when Bluetooth is off, which offers a close action and a help page.
 * Closing dismisses the pop-up before the optional PopupButtonHandler callback receives
 * PopupButton1, so the caller reacts only after the pop-up is gone. Help opens a modal help sheet
 * over the pop-up.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;


namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck
{
    public class BluetoothOffPopUpViewModel : ViewModelBase
    {
        #region Commands

        /// <summary>
        /// Each read of these properties builds a new Command, so a binding gets a fresh object
        /// every time.
        /// </summary>
        public ICommand BluetoothOffPopUpCloseCommand => new Command(PopUpCloseCommandExecute);
        public ICommand BluetoothOffPopUpPopUpHelpCommand => new Command(PopUpHelpCommandExecute);

        #endregion

        #region Command Execution
        private void PopUpCloseCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        private void PopUpHelpCommandExecute()
        {
            // nameof passes the key's member name to the help sheet, not its localized text.
            v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.BluetoothoffpopupHelpPageTitle)).ConfigureAwait(true);
        }
        #endregion
    }
}
