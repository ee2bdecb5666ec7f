/*
 * View model for a systolic and diastolic condition popup. Its OK command closes the popup and
 * nothing else, so no handler call or navigation follows.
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
    /// SystolicAndDiastolicConditionPopUpViewModel
    /// </summary>
    public class SystolicAndDiastolicConditionPopUpViewModel : ViewModelBase
    {
       
        public ICommand PopupOkCommand => new Command(
            () => 
            {
                v_PopUpService.ClosePopUp();
            });
    }
}
