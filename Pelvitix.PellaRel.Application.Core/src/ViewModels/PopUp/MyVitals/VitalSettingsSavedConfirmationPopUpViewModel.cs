/*
 * View model for a vital settings saved confirmation popup. Its command closes the popup and then
 * asks the navigation service to remove an entry from the navigation stack.
 */
using System.Reactive;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.MyVitals
{
    /// <summary>
    /// VitalSettingsSavedConfirmationPopUpViewModel
    /// </summary>
    public class VitalSettingsSavedConfirmationPopUpViewModel : ViewModelBase
    {
       
        public ICommand NavigateToVitalSettingMainPageCommand => new Command(PopupOkCommandExecute);

        private void PopupOkCommandExecute()
        {
            // The popup is closed first, so it is dismissed before the navigation stack changes.
            v_PopUpService.ClosePopUp();

           v_NavigationService.RemoveFromStackAsync();

        }
    }
}
