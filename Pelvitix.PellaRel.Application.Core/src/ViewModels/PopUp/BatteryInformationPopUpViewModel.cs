/*
 * Backs the battery information pop-up with one OK command that closes the pop-up by passing its
 * name to the inherited pop-up service.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class BatteryInformationPopUpViewModel : ViewModelBase
    {
        public ICommand PopUpOkCommand => new Command(PopupOkCommandExecute);

        private void PopupOkCommandExecute()
        {
            v_PopUpService.ClosePopUp(PopUpNames.BatteryInformationPopUp);
        }
    }
}
