/*
 * Backs the pop-up shown when Bluetooth sharing permission has been denied, with close, help and
 * open-settings actions. Close dismisses the pop-up and then reports PopupButton1 through the
 * optional PopupButtonHandler. The settings action leaves the pop-up open and reports nothing to
 * the handler.
 */
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck
{
    public class BluetoothSharingPermissionDeniedViewModel : ViewModelBase
    {
        #region Public Commands

        public ICommand BluetoothSharingPermissionPopUpSettingsCommand => new Command(PopUpSettingsCommandExecute);
        public ICommand BluetoothSharingPermissionPopUpCloseCommand => new Command(PopUpCloseCommandExecute);
        public ICommand BluetoothSharingPermissionPopUpPopUpHelpCommand => new Command(PopUpHelpCommandExecute);

        #endregion

        #region Command Execution

        private void PopUpCloseCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        /// <summary>
        /// Unlike the other handlers this one is virtual, so a derived view model can point help at
        /// a different page. nameof sends the key name rather than the localized text.
        /// </summary>
        protected virtual void PopUpHelpCommandExecute()
        {
            v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(nameof(v_LocalizationKeys.BluetoothLocationSharingPopupHelpTitle)).ConfigureAwait(true);
        }

        private void PopUpSettingsCommandExecute()
        {
            // The callback is empty, so the result of opening the app settings is ignored.
            ApplicationContainer.Resolve<IPlatformStateService>().OpenAppSettings(result => { });
        }

        #endregion
    }
}
