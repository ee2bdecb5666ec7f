/*
 * Supplies the connected-information pop-up's OK command, which only calls the inherited service's
 * parameterless ClosePopUp.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.Windows.Input;



namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class ConnectedInformationPopUpViewModel: ViewModelBase
    {
        public ICommand PopUpOkCommand => new Command(() => v_PopUpService.ClosePopUp());
    }
}
