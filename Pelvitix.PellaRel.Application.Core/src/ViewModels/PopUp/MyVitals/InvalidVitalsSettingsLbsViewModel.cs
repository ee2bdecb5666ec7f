/*
 * View model for an invalid vitals settings popup in pounds. Its OK command, bound to a method
 * group, only closes the popup and reports nothing to a handler.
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
    /// InvalidVitalsSettingsLbsViewModel
    /// </summary>
    public class InvalidVitalsSettingsLbsViewModel : ViewModelBase
    {
       
        /// <summary>
        /// The getter returns a new Command wrapping PopupOkCommandExecute each time it is read.
        /// </summary>
        public ICommand PopupOkCommand => new Command(PopupOkCommandExecute);

        private void PopupOkCommandExecute()
        {
            v_PopUpService.ClosePopUp();
        }
    }
}
