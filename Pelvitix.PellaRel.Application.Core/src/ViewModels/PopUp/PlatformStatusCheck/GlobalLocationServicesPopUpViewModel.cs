/*
 * Backs the pop-up shown when device-wide location services are off. Close and settings both
 * dismiss the pop-up and then notify the optional PopupButtonHandler, but with different ids,
 * PopupButton1 for close and PopupButtonSetting for settings. This lets the caller tell whether
 * the user went to the system settings. Help opens a modal help sheet without closing the pop-up.
 */
using System.Net.Http;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck
{
    public class GlobalLocationServicesPopUpViewModel : ViewModelBase
    {
        public ICommand GlobalLocationServicesPopUpSettingsCommand => new Command(GlobalLocationServicesPopUpSettingsCommandExecute);
        public ICommand GlobalLocationServicesPopUpCloseCommand => new Command(PopUpCloseCommandExecute);
        public ICommand GlobalLocationServicesPopUpHelpCommand => new Command(GlobalLocationServicesPopUpHelpCommandExecute);

        private void PopUpCloseCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        private void GlobalLocationServicesPopUpSettingsCommandExecute()
        {
            // The system location settings are launched before the pop-up closes, and the button
            // id is sent last, after both steps.
            ViewModelLocator.Resolve<IDependencyService>().Get<ILaunchHelper>().LaunchLocationSettings();
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButtonSetting);

        }

        private void GlobalLocationServicesPopUpHelpCommandExecute()
        {
            // The navigation task is not awaited, so the command returns at once.
            v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.GlobalLocationServicesPopupHelpPageTitle)).ConfigureAwait(true);
        }
    }
}
