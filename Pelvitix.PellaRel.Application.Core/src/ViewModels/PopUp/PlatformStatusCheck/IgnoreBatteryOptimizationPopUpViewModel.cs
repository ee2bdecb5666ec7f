/*
 * Backs the battery optimization pop-up, which offers only close and help. Closing dismisses the
 * pop-up and then passes PopupButton1 to the optional PopupButtonHandler.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck
{
    public class IgnoreBatteryOptimizationPopUpViewModel : ViewModelBase
    {
        #region Commands
        public ICommand IgnoreBatteryOptimizationPopUpCloseCommand => new Command(IgnoreBatteryOptimizationPopUpCloseCommandExecute);
        public ICommand IgnoreBatteryOptimizationPopUpHelpCommand => new Command(PopUpHelpCommandExecute);

        #endregion
        private void IgnoreBatteryOptimizationPopUpCloseCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        private void PopUpHelpCommandExecute()
        {
            // The help sheet receives the name of the generic background pop-up title key rather
            // than a key specific to battery optimization. nameof yields that key's member name,
            // not its localized text.
            v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.GenericBackgroundPopupTitle)).ConfigureAwait(true);
        }
    }
}
