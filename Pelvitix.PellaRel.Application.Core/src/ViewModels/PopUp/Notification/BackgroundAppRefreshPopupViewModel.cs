/*
 * View model for a background app refresh popup with two commands. The close command dismisses the
 * popup and reports the first button. The help command opens a help page sheet modally without
 * closing the popup.
 */
using System.Reactive;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Notification
{
    /// <summary>
    /// BackgroundAppRefreshPopupViewModel
    /// </summary>
    public class BackgroundAppRefreshPopupViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed unchanged as the navigation parameter to HelpPageSheetViewModel.
        /// </summary>
        private const string BackgroundAppRefreshHelpPage = "HELP_PAGE_PLACEHOLDER";

        public ICommand ClosePopUpCommand => new Command(
            () =>
            {
                v_PopUpService.ClosePopUp();
                // Runs after ClosePopUp, and only when a handler was assigned.
                PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
            });

        public ICommand HelpCommand => new Command(
            () =>
            {
                v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(BackgroundAppRefreshHelpPage);

            });

    }
}
