/*
 * View model for a popup saying notifications are required. The close command dismisses it and
 * reports the first button to the handler. The help command opens a help page sheet with
 * app-permission instructions chosen by platform.
 */
using System.Reactive;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;

using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Notification
{
    /// <summary>
    /// NotificationsRequiredPopUpViewModel
    /// </summary>
    public class NotificationsRequiredPopUpViewModel : ViewModelBase
    {
        public ICommand ClosePopUpCommand => new Command(
            () =>
            {
                v_PopUpService.ClosePopUp();
                // Called after ClosePopUp, and skipped when no handler is set.
                PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
            });

        /// <summary>
        /// The property builds a new Command each time it is read; its lambda just forwards to
        /// HelpCommandExecute.
        /// </summary>
        public ICommand HelpCommand => new Command
        (
            () =>
            {
                HelpCommandExecute();
            }
        );

        private void HelpCommandExecute()
        {
            // Only MobilePlatform.iOS selects ChangeAppPermissionsIOS; any other platform value
            // selects ChangeAppPermissionsAndroid. Help leaves the popup open and reports no
            // button.
            if (v_CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
                v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(Resource.ChangeAppPermissionsIOS);
            else
                v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(Resource.ChangeAppPermissionsAndroid);
        }
    }
}
