/*
 * View model for a popup about the allowable weight range in kilograms. Its OK command only closes
 * the popup and reports no button, so the caller gets no callback.
 */
using System.Reactive;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Microsoft.Maui.Controls;


namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.MyVitals
{
    /// <summary>
    /// WeightAllowableRangeKgsPopUpViewModel
    /// </summary>

    public class WeightAllowableRangeKgsPopUpViewModel : ViewModelBase
    {
       
        public ICommand PopupOkCommand => new Command(
            () =>
            {
                v_PopUpService.ClosePopUp();
            });
    }
}
